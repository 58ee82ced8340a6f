/*
 * Edits, validates, saves, loads and transfers a schedule model of ten targets, each with five
 * seasons, four day types (three weekday sets and one special-date list) and five period settings
 * of fifteen time periods. The static schedule array is the shared model. Load_* methods copy it
 * into controls using the Selected_* indices, and Save_* methods copy controls back using the
 * Cur_* indices, so every navigation handler saves the item still shown before it loads the next
 * one. The Write_* methods turn the model into comma-separated text lines in the shared byte
 * buffer b_buf. Write_File flushes that buffer to disk, and the send thread splits it into
 * 2000-byte packets with a CRC pair per packet; the Read_* methods parse the same layout back.
 * Error_Detect marks error flags on the model, Generate_Err_Msg turns them into lines for an
 * Error_List window, and Restore_Err_Arg clears them again.
 */
#undef UNICODE
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using System.Globalization;
using ToolHelpApi;

namespace Schedule_in_PC
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Number of special-date slots per season. Each slot is written as five comma-separated
		/// fields on one line, and Read_Season_Day_Setting steps through the line in groups of
		/// five, so this count fixes the length of that line in the file format.
		/// </summary>
		public const int		MaxDateNum = 50;
		/// <summary>
		/// Number of time periods in one period setting. Each period is written as eight fields,
		/// and Read_Season_Day_Period_Setting parses a hard-coded 120 fields per line, which is 15
		/// times 8, so the two values have to change together.
		/// </summary>
		public const int		PSNUM = 15;

		private const string	_cfg = "Schedule_in_PAC.txt";
		/// <summary>
		/// Worker thread for the current send or receive. Only one runs at a time, because both
		/// transfer buttons stay disabled until CloseSocket_AndShowMsg re-enables them on the UI
		/// thread.
		/// </summary>
		private Thread			t_Thread_NetWork;
		/// <summary>
		/// The error list window currently open, if any. It is closed before a new one is shown and
		/// when a later check finds no errors.
		/// </summary>
		private Error_List		error_form;
		/// <summary>
		/// Lets Btn_GetFile_Click block the UI thread on the first page until the receive worker
		/// ends. The worker signals it before each Invoke on that path; Invoke waits for the UI
		/// thread, which would otherwise still be blocked in WaitOne.
		/// </summary>
		private AutoResetEvent	Network_Thread_Finished = new AutoResetEvent(false);

		/// <summary>
		/// Message lines collected by Generate_Err_Msg, one string per entry. An entry holding a
		/// single space separates groups of lines. The list is emptied right after the error window
		/// is created.
		/// </summary>
		private ArrayList		Err_Msg_Temp = new ArrayList();

		// UI
		private bool			event_trigger = true;
		/// <summary>
		/// Text written as the first line of the settings file. It is taken from Text_Title just
		/// before each write and replaced by the first line of each file that is read.
		/// </summary>
		public  string			Title;
		/// <summary>
		/// The shared model: ten targets, indexed 0 to 9. It is static so the static helpers below
		/// can name a target in their messages. A failed read replaces every element with a fresh
		/// Target that keeps only the name.
		/// </summary>
		public  static Target[] schedule;
		/// <summary>
		/// Ten target buttons built in My_Initial. The click handler finds the index by comparing
		/// references, so the array order is the target index.
		/// </summary>
		private Button[]		Btn_Target;
		/// <summary>
		/// Four day-type radio buttons. Indexes 0 to 2 map to m_Day, and index 3 maps to the
		/// season's m_Special_Day.
		/// </summary>
		private RadioButton[]	Rad_Day;
		/// <summary>
		/// Five season buttons. Index 0 is the season with no date range; the other four carry From
		/// and To dates.
		/// </summary>
		private Button[]		Btn_Sea;

		private string			directory_cfg = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\";

		private Font			CommonComponent_Font = new Font(new Label().Font.FontFamily, 10f, FontStyle.Regular);
		private Font			SelectionComponent_Font = new Font(new Label().Font.FontFamily, 15f, FontStyle.Regular);
		/// <summary>
		/// Which of the three pages is shown. All_Component_Visible sets it, and painting, saving
		/// and loading check it to decide whether the detail controls hold live values.
		/// </summary>
		private ScreenState		g_ScreenState;

		/// <summary>
		/// Form size and position, published as statics. My_Initial captures all four, and OnPaint
		/// refreshes the position.
		/// </summary>
		public static int		_Width, _Height, _X, _Y;

		// From Page
		private string			Date_For_Show;
		/// <summary>
		/// Index of the target being loaded. The Load_* methods read the Selected_* fields, while
		/// the Save_* methods write through the Cur_* fields, which still name the item on screen
		/// during a switch.
		/// </summary>
		private int				Selected_Schedule;
		/// <summary>
		/// Ranges 0 to 4; 0 is the season shown as always active.
		/// </summary>
		private int				Selected_Season;
		/// <summary>
		/// Ranges 0 to 3; 3 selects the special day.
		/// </summary>
		private int				Selected_Day;
		/// <summary>
		/// The season dates last shown in the labels. They are passed by ref to the calendar
		/// helpers, so each dialog opens on the current value.
		/// </summary>
		private DateTime		From = default(DateTime);
		private DateTime		To = default(DateTime);

		// File IO
		FileStream				write_stream;
		/// <summary>
		/// Reader for Label_Name.txt. It is opened and closed within Read_Label_Name.
		/// </summary>
		StreamReader			sr;
		/// <summary>
		/// Next free byte in b_buf for the Write_* methods. Clear_ByteBuffer resets it to 0, and
		/// the send thread takes its final value as the payload size.
		/// </summary>
		int						pos_to_write = 0;
		/// <summary>
		/// Start of the next unread line in b_buf. ReadLine_Byte moves it past each "\r\n", so
		/// every Read_* call must consume its lines in the order they were written.
		/// </summary>
		int						pos_to_read = 0;

		// Netweork
		private Socket			m_Socket_Send, m_Socket_Recv;
		/// <summary>
		/// Filled by Get_Remote_IP from the user's address, always with port PORTNUM.
		/// </summary>
		private IPEndPoint		m_IPandPort_Send, m_IPandPort_Recv;
		/// <summary>
		/// Password text from the connection dialog. The worker threads parse it as a 32-bit
		/// integer before connecting.
		/// </summary>
		private string			m_sPwd;
		/// <summary>
		/// Size of the serialized settings in bytes, not counting the CRC bytes. On a send it comes
		/// from pos_to_write; on a receive it comes from the controller's 4-byte size reply.
		/// </summary>
		private int				FileSize;
		private int				m_RecvLength;
		/// <summary>
		/// Holds handshake replies; a reply's first four bytes are mixed into the request checksum.
		/// </summary>
		private byte[]			m_RecvBuffer;
		private byte[]			m_SendBuffer;
		/// <summary>
		/// Payload bytes followed by one 2-byte CRC pair per packet. It is used as the outgoing
		/// data on a send and as the incoming store on a receive.
		/// </summary>
		private byte[]			m_TotalSendBuffer;
		/// <summary>
		/// Number of 2000-byte packets in FileSize, rounded up.
		/// </summary>
		private uint			PacketNum;
		/// <summary>
		/// One CRC pair per packet, indexed [packet, byte].
		/// </summary>
		private byte[,]			m_CrcBuffer;
		/// <summary>
		/// Lookup tables passed to CRC.Init_CrcTable once in My_Initial, before any transfer can
		/// compute a checksum.
		/// </summary>
		public  static byte[]	Table1, Table2;
		private const int		RECVBUFFSIZE	= 4096;
		private const int		CRCTABLESIZE	= 256;
		public  const int		POLY_CRC16		= 0xA001;
		/// <summary>
		/// Packet size used to group data for the CRCs. It is also the largest chunk passed to a
		/// single Send or Receive call.
		/// </summary>
		private const int		SENDBUFFSIZE	= 2000;
		private const int		PORTNUM			= 49495;
		/// <summary>
		/// Signalled on every SendBytes or RecvBytes update and on transfer errors, so a thread
		/// waiting on it can read the new counts.
		/// </summary>
		public  static AutoResetEvent Progress_Changed = new AutoResetEvent(false);
		private static uint		totalsize = 0;
		/// <summary>
		/// Payload size plus two CRC bytes per packet. The transfer loops stop when the byte
		/// counter reaches exactly this value.
		/// </summary>
		public  static uint		TotalSize
		{
			// The get and set pass straight through; unlike SendBytes and RecvBytes, setting the
			// total signals nothing.
			get { return totalsize; }
			set { totalsize = value; }
		}

		private static uint		sendbytes = 0;
		/// <summary>
		/// Setting this also signals Progress_Changed, so each += in the send loop is reported.
		/// </summary>
		public  static uint		SendBytes
		{
			get { return sendbytes; }
			set
			{
				sendbytes = value;
				// The null test covers a caller that reaches this setter before the static field
				// holds an event.
				if (Progress_Changed != null) Progress_Changed.Set();
			}
		}

		private static uint		recvbytes = 0;
		/// <summary>
		/// Setting this signals Progress_Changed in the same way as SendBytes.
		/// </summary>
		public  static uint		RecvBytes
		{
			get { return recvbytes; }
			set
			{
				recvbytes = value;
				if (Progress_Changed != null) Progress_Changed.Set();
			}
		}

		// PAC info
		public  static bool		RememberPassword = false;

		/// <summary>
		/// Unsaved-change flag. Closing the form and sending to the controller prompt to save while
		/// it is set.
		/// </summary>
		private static bool Project_Modified = false;
		public  static bool	m_bModified
		{
			get { return Project_Modified; }
			set { Project_Modified = value; }
		}

		// Std buf
		private byte[] b_buf = new byte[1000000];
		/// <summary>
		/// One shared instance, thrown by ReadLine_Byte and Parse_Byte_Arr on malformed input.
		/// Every caller catches Exception, so only Read_Total needs to see it.
		/// </summary>
		Exception MyException = new Exception("File format error.");

		// Cur Index
		public static int Cur_Schedule = 0;
		/// <summary>
		/// Indices of the season and day on screen. The Save_* methods write to these, and the
		/// handlers update them only after Load_* has run.
		/// </summary>
		public static int Cur_Season = 0;
		public static int Cur_Day = 0;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button		Btn_Load;
		private System.Windows.Forms.Label		Lab_Title;
		private System.Windows.Forms.Button		Btn_Save;
		private System.Windows.Forms.TextBox	Text_Title;
		private System.Windows.Forms.CheckBox	Check_Sch_En;
		private System.Windows.Forms.Label		label2;
		private System.Windows.Forms.Label		label3;
		private System.Windows.Forms.Label		label4;
		private System.Windows.Forms.Label		label5;
		private System.Windows.Forms.ComboBox	Cbo_Dv;
		private System.Windows.Forms.TextBox	Text_Integer;
		private System.Windows.Forms.TextBox	Text_Real;
		private System.Windows.Forms.CheckBox	Check_Sea_En;
		private System.Windows.Forms.Button		Btn_From;
		private System.Windows.Forms.Button		Btn_To;
		private System.Windows.Forms.Label		Lab_Date_From;
		private System.Windows.Forms.CheckBox	Check_Sea_Ev;
		private System.Windows.Forms.Button		Btn_Back;
		private System.Windows.Forms.CheckBox	Check_Day_En;
		private System.Windows.Forms.Button		Btn_Date;
		private System.Windows.Forms.CheckBox	Check_Sat;
		private System.Windows.Forms.CheckBox	Check_Fri;
		private System.Windows.Forms.CheckBox	Check_Thu;
		private System.Windows.Forms.CheckBox	Check_Wed;
		private System.Windows.Forms.CheckBox	Check_Tue;
		private System.Windows.Forms.CheckBox	Check_Mon;
		private System.Windows.Forms.CheckBox	Check_Sun;
		private System.Windows.Forms.ComboBox	Cbo_Sch;
		private System.Windows.Forms.Label		label1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button		Btn_SendFile;
		private System.Windows.Forms.Button		Btn_GetFile;
		private System.Windows.Forms.Label		Lab_Sea;
		private System.Windows.Forms.Label		Lab_Day;
		private System.Windows.Forms.Label		Lab_Sch;
		private System.Windows.Forms.Label		Lab_Date_To;
		private System.Windows.Forms.Button		Btn_New;
		private System.Windows.Forms.Label		Lab_Always;
		private System.Windows.Forms.Button		Btn_PAC_Time;
		private System.Windows.Forms.Button		Btn_Sch1;
		private System.Windows.Forms.Button		Btn_Sch2;
		private System.Windows.Forms.Button		Btn_Sch3;
		private System.Windows.Forms.Button		Btn_Sch4;
		private System.Windows.Forms.Button		Btn_Sch5;
		private System.Windows.Forms.Button		Btn_Help;

		/// <summary>
		/// The order matters. InitializeComponent creates the designer controls; My_Initial builds
		/// the model and the code-made buttons; All_Component_Visible then hides everything off the
		/// first page. The size is fixed last so the form cannot be resized.
		/// </summary>
		public Form1()
		{
			// The list includes this process, so a length above 1 means another copy is running.
			// Of the first two entries, the one with the later StartTime is killed, and that may
			// be this process. Equal start times kill neither.
			Process[] procs = Process.GetProcessesByName("Schedule_in_PC");
			if (procs.Length > 1)
			{
				MessageBox.Show("Already excuting.");
				if (procs[0].StartTime > procs[1].StartTime) procs[0].Kill();
				else if (procs[0].StartTime < procs[1].StartTime) procs[1].Kill();
			}

			InitializeComponent();
			My_Initial();
			All_Component_Visible(ScreenState.First_Page);
			Btn_New.Focus();
			// Starts with b_buf zeroed and both positions at 0, so the first write or read begins
			// at offset 0.
			Clear_ByteBuffer();

			this.MinimumSize = this.Size;
			this.MaximumSize = this.Size;
		}

		#region "======Event Handler "
		/// <summary>
		/// Shows the target list with the default model from My_Initial. The flag is set so that
		/// closing asks whether to save even before any edit.
		/// </summary>
		private void Btn_New_Click(object sender, System.EventArgs e)
		{
			All_Component_Visible(ScreenState.Schedule_List);
			m_bModified = true;
		}

		private void Btn_Load_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// With event_trigger off, the many control updates during the read do not set
				// m_bModified. A format error inside Read_File is swallowed, so the list page
				// still opens, showing the reset defaults.
				event_trigger = false;
				Read_File();
				Clear_ByteBuffer();
				All_Component_Visible(ScreenState.Schedule_List);
				m_bModified = false;
				event_trigger = true;
			}
		}

		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			// The detail page's controls may hold edits not yet copied into the model, so they are
			// copied first. Otherwise validation and the file would see stale values.
			if (g_ScreenState == ScreenState.Schedule_Info)
			{
				Save_Schedule();
				Save_Season();
				Save_Day();
			}

			// Error_Detect both tests the model and leaves error flags on it; Show_Err_Msg reads
			// those flags and then clears them.
			if (Error_Detect())
			{
				Show_Err_Msg();
				return;
			}
			else
			{
				// A passing check closes any error window left open from an earlier attempt.
				if (error_form != null && error_form.IsHandleCreated) error_form.Close();
			}

			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				Title = Text_Title.Text;
				Write_File();
				m_bModified = false;
				// Read_FileToBuffer reads openFileDialog1.FileName, so pointing it at the saved
				// file makes that the default for the next open.
				openFileDialog1.FileName = saveFileDialog1.FileName;
			}
		}

		private void Btn_Help_Click(object sender, System.EventArgs e)
		{
			new Help().ShowDialog();
		}

		/// <summary>
		/// With unsaved changes: Yes saves, but validation errors or a cancelled save dialog keep
		/// the form open; No discards; Cancel keeps the form open. Without changes, a Yes/No
		/// confirmation is shown. Every path that lets the form close first closes any connected
		/// socket and rewrites Schedule_info.bin through Record_IPandPwd.
		/// </summary>
		private void Form_Closing(object sender, FormClosingEventArgs e)
		{
			string MsgToShow = "Are you sure to exit ?";
			string Title = "Exit";
			DialogResult result;
			if (m_bModified)
			{
				MsgToShow = "This setting has not saved yet.\nDo you want to save now ?";
				result = MessageBox.Show(
					MsgToShow,
					Title,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);

				if (result == DialogResult.Yes)
				{
					if (g_ScreenState == ScreenState.Schedule_Info)
					{
						Save_Schedule();
						Save_Season();
						Save_Day();
					}

					if (Error_Detect())
					{
						Show_Err_Msg();
						e.Cancel = true;
						return;
					}
					else
					{
						if (saveFileDialog1.ShowDialog() == DialogResult.OK)
						{
							// this.Title is needed here because the local string Title, the dialog
							// caption, hides the field.
							this.Title = Text_Title.Text;
							Write_File();
							if (m_Socket_Send != null && m_Socket_Send.Connected)
								m_Socket_Send.Close();
							if (m_Socket_Recv != null && m_Socket_Recv.Connected)
								m_Socket_Recv.Close();
							Record_IPandPwd();
						}
						else
						{
							e.Cancel = true;
							return;
						}
					}
				}
				else if (result == DialogResult.No)
				{
					if (m_Socket_Send != null && m_Socket_Send.Connected)
						m_Socket_Send.Close();
					if (m_Socket_Recv != null && m_Socket_Recv.Connected)
						m_Socket_Recv.Close();
					Record_IPandPwd();
				}
				else
				{
					e.Cancel = true;
					return;
				}
			}
			else
			{
				MsgToShow = "Are you sure to exit ?";
				result = MessageBox.Show(
					MsgToShow,
					Title,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					if (m_Socket_Send != null && m_Socket_Send.Connected)
						m_Socket_Send.Close();
					if (m_Socket_Recv != null && m_Socket_Recv.Connected)
						m_Socket_Recv.Close();
					Record_IPandPwd();
				}
				else e.Cancel = true;
			}
		}

		/// <summary>
		/// CheckedChanged fires for the radio being cleared as well as the one being set. For the
		/// cleared one Selected_Day equals Cur_Day, so its save and reload rewrite the same day.
		/// For the newly checked one, Save_Day still writes the previously shown day, because
		/// Cur_Day changes only at the end.
		/// </summary>
		private void Day_Radio_Button_IndexChanged(object o, EventArgs e)
		{
			// Save from user setting
			for (int i = 0; i < 4; i++)
			{
				// The sender is matched by reference against the four radios; the loop stops at
				// the first match.
				if (((RadioButton)o).Equals(Rad_Day[i]))
				{
					Selected_Day = i;
					break;
				}
			}
			// Save_Day writes to Cur_Day, which still names the day that was on screen.
			Save_Day();
			// Save the end.

			Load_Day();
			Refresh_Form_Title();

			// Day 3 keeps its enable in m_Special_Day, not in m_Day, so the third argument is read
			// from the matching structure.
			bool Is_Day3 = (Selected_Day == 3);
			Enable_State(schedule[Cur_Schedule].m_bTotalEnable, schedule[Cur_Schedule].m_Season[Cur_Season].m_bTotalEnable,
				(Is_Day3) ? schedule[Cur_Schedule].m_Season[Cur_Season].m_Special_Day.m_bTotalEnable :
							schedule[Cur_Schedule].m_Season[Cur_Season].m_Day[Selected_Day].m_bTotalEnable);
			Cur_Day = Selected_Day;
		}

		/// <summary>
		/// Order: Save_Season writes to the old Cur_Season, and Load_Season fills the controls from
		/// the new one. Save_Day then writes the day controls into the old season, because
		/// Cur_Season has not changed yet, and Load_Day refills them from the new season.
		/// Cur_Season is updated only after all four steps.
		/// </summary>
		private void Button_Season_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			for (int i = 0; i < 5; i++)
			{
				if (button.Equals(Btn_Sea[i]))
				{
					Selected_Season = i;
					break;
				}
			}
			Save_Season();
			Load_Season();
			Save_Day();
			Load_Day();
			Refresh_Form_Title();

			Cur_Season = Selected_Season;
			Enable_State(schedule[Cur_Schedule].m_bTotalEnable, schedule[Cur_Schedule].m_Season[Selected_Season].m_bTotalEnable,
				(Cur_Day != 3) ? schedule[Cur_Schedule].m_Season[Selected_Season].m_Day[Cur_Day].m_bTotalEnable :
								schedule[Cur_Schedule].m_Season[Selected_Season].m_Special_Day.m_bTotalEnable);
		}

		private void Btn_Sch_Click(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			// The button's last character gives the index: "Btn_Sch3" gives '3' - '0' - 1 = 2. The
			// five period buttons therefore need names ending in the digits 1 to 5.
			int location = button.Name[button.Name.Length - 1] - '0' - 1;
			Period_Setting period_setting_page = new Period_Setting(location);
			if (period_setting_page.ShowDialog() == DialogResult.Yes)
			{
				// Yes from the dialog replaces the whole period setting. Refresh_Schedule_Routine
				// then updates the "*" markers on the buttons, the combo and the day labels.
				schedule[Cur_Schedule].m_Season[Cur_Season].m_PS[location] = period_setting_page.for_return;
				Refresh_Schedule_Routine(Cur_Schedule, Cur_Season);
				m_bModified = true;
			}
		}

		private void Btn_From_Click(object sender, System.EventArgs e)
		{
			// Season_Date_Selection_From updates From and Date_For_Show only when the user
			// confirms; otherwise nothing changes.
			if (Season_Date_Selection_From(ref From))
			{
				Lab_Date_From.Text = Date_For_Show;
				schedule[Selected_Schedule].m_Season[Selected_Season].m_Date_From = From;
				m_bModified = true;
			}
		}

		private void Btn_To_Click(object sender, System.EventArgs e)
		{
			if (Season_Date_Selection_To(ref To))
			{
				Lab_Date_To.Text = Date_For_Show;
				schedule[Selected_Schedule].m_Season[Selected_Season].m_Date_To = To;
				m_bModified = true;
			}
		}

		private void Btn_Date_Click(object sender, System.EventArgs e)
		{
			int i = Selected_Schedule, j = Selected_Season;
			// The first argument is true when the season's dates carry a year. The dialog works on
			// a copy of the current special days, which Special_Day.copy writes back only on Yes.
			Holiday3 holiday = new Holiday3(!schedule[i].m_Season[j].m_bEveryYear,
											schedule[i].m_Season[j].m_Date_From,
											schedule[i].m_Season[j].m_Date_To,
											schedule[i].m_Season[j].m_Special_Day);

			if (holiday.ShowDialog() == DialogResult.Yes)
			{
				Special_Day.copy(ref schedule[i].m_Season[j].m_Special_Day, holiday.for_return);
				m_bModified = true;
			}
			holiday.Close();
		}

		private void Btn_Back_Click(object sender, System.EventArgs e)
		{
			// All three levels are saved before leaving, because Refresh_UI_Page resets the Cur_*
			// indices to 0 and later saves would land on target 0.
			Save_Schedule();
			Save_Season();
			Save_Day();

			// Checking the first radio fires Day_Radio_Button_IndexChanged while the Cur_* indices
			// still name this target, so that handler's save and load stay on the right target.
			Rad_Day[0].Checked = true;
			Refresh_UI_Page(ScreenState.Schedule_List);
			Refresh_Form_Title();
		}

		private void Check_Sch_En_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Each check handler returns early while event_trigger is off, so loading values into
			// the controls does not write back to the model or mark it modified.
			if (!event_trigger) return;
			m_bModified = true;
			// The enable goes straight into the model; Enable_State then greys out the lower
			// levels when this one is off.
			schedule[Selected_Schedule].m_bTotalEnable = Check_Sch_En.Checked;
			Enable_State(Check_Sch_En.Checked, Check_Sea_En.Checked, Check_Day_En.Checked);
		}

		private void Check_Sea_En_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!event_trigger) return;
			m_bModified = true;
			schedule[Selected_Schedule].m_Season[Selected_Season].m_bTotalEnable = Check_Sea_En.Checked;
			// The season button shows " *" after its name while that season is enabled.
			Btn_Sea[Cur_Season].Text = Target.m_Season_name[Cur_Season] + (schedule[Cur_Schedule].m_Season[Cur_Season].m_bTotalEnable ? " *" : "");
			Enable_State(Check_Sch_En.Checked, Check_Sea_En.Checked, Check_Day_En.Checked);
		}

		private void Check_Sea_Ev_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!event_trigger) return;
			m_bModified = true;
			int i = Selected_Schedule, j = Selected_Season;
			// For an every-year season, dates are shown without a year and the From and To buttons
			// are disabled, because only month and day matter.
			schedule[i].m_Season[j].m_bEveryYear = Check_Sea_Ev.Checked;
			Lab_Date_From.Text = Date_Proc(schedule[i].m_Season[j].m_Date_From, !Check_Sea_Ev.Checked);
			Lab_Date_To.Text = Date_Proc(schedule[i].m_Season[j].m_Date_To, !Check_Sea_Ev.Checked);
			Btn_From.Enabled = Btn_To.Enabled = !Check_Sea_Ev.Checked;
		}

		/// <summary>
		/// For day types 0 to 2 the radio label becomes "name (period name *)", or "name (period
		/// name !!!)" when the applied period setting has no enabled period. The special day only
		/// gets " *".
		/// </summary>
		private void Check_Day_En_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!event_trigger) return;
			m_bModified = true;
			int sch = Cur_Schedule, sea = Cur_Season;
			if (Selected_Day != 3)
			{
				schedule[Selected_Schedule].m_Season[Selected_Season].m_Day[Selected_Day].m_bTotalEnable = Check_Day_En.Checked;
				Rad_Day[Cur_Day].Text = Target.m_Day_name[Cur_Day] + (schedule[sch].m_Season[sea].m_Day[Cur_Day].m_bTotalEnable ? " (" + Target.m_PeriodSetting_name[schedule[sch].m_Season[sea].m_Day[Cur_Day].m_iPS] + (schedule[sch].m_Season[sea].m_PS[schedule[sch].m_Season[sea].m_Day[Cur_Day].m_iPS].m_bUsed ? " *" : " !!!") + ")" : "");
			}
			else
			{
				schedule[Selected_Schedule].m_Season[Selected_Season].m_Special_Day.m_bTotalEnable = Check_Day_En.Checked;
				Rad_Day[Selected_Day].Text = Target.m_Day_name[Selected_Day] + (schedule[Selected_Schedule].m_Season[Selected_Season].m_Special_Day.m_bTotalEnable ? " *" : "");
			}
			Enable_State(Check_Sch_En.Checked, Check_Sea_En.Checked, Check_Day_En.Checked);
		}

		/// <summary>
		/// Highlights the period button that matches the combo choice and records the choice on the
		/// current day. Refresh_Schedule_Routine then rebuilds the labels that show which setting
		/// each day uses.
		/// </summary>
		private void Cbo_Sch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!event_trigger) return;
			m_bModified = true;
			Button[] b_arr = new Button[]{ Btn_Sch1, Btn_Sch2, Btn_Sch3, Btn_Sch4,  Btn_Sch5 };

			for (int i = 0; i < 5; i++)
			{
				if (i == Cbo_Sch.SelectedIndex)
				{
					b_arr[i].BackColor = Color.CadetBlue;
					b_arr[i].ForeColor = Color.White;
				}
				else
				{
					b_arr[i].BackColor = new Button().BackColor;
					b_arr[i].ForeColor = Color.Black;
				}
			}
			schedule[Cur_Schedule].m_Season[Cur_Season].m_Day[Cur_Day].m_iPS = Cbo_Sch.SelectedIndex;
			Refresh_Schedule_Routine(Cur_Schedule, Cur_Season);
		}

		/// <summary>
		/// Marking every key as handled leaves the combos changeable only through their drop-down
		/// lists.
		/// </summary>
		public static void Cbo_KeyPress_Handled(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// Digits and backspace (8) are always allowed. '-' is allowed only as a first character:
		/// when the box is empty, or when the selection starts at position 0. With "12" and the
		/// caret at the end, '-' is rejected; with all of the text selected, it is accepted.
		/// </summary>
		public static void Text_Integer_KeyPress_Handler(object sender, KeyPressEventArgs e)
		{
			TextBox tb = (TextBox)sender;
			if (tb.SelectionLength >= 1)
			{
				if (tb.SelectionStart == 0)
					e.Handled = (!char.IsDigit(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != '-');
				else
					e.Handled = (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8);
			}
			else if (tb.SelectionLength == 0)
			{
				if (tb.Text.Length == 0)
					e.Handled = (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != '-');
				else
					e.Handled = (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8);
			}
		}

		public static void Text_Real_KeyPress_Handler(object sender, KeyPressEventArgs e)
		{
			// Allows the characters used in forms like "1.5e+3", but does not check their order.
			// Ex_Save_Real reports text that does not parse when the values are saved.
			e.Handled = (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != '.' && e.KeyChar != 'e' && e.KeyChar != '+' && e.KeyChar != '-');
		}

		private void Btn_Target_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			// i stays declared outside the loop because it is the matched target index used below.
			int i = 0;
			for (; i < 10; i++)
				if (button.Equals(Btn_Target[i])) break;

			// Initialize
			Selected_Schedule = i;
			Selected_Season = 0;
			Selected_Day = 0;

			// Switching the page first makes Load_Day see Schedule_Info, so Holiday3_Selected sets
			// up the weekday controls.
			Refresh_UI_Page(ScreenState.Schedule_Info);
			Load_Schedule();
			Load_Season();
			Load_Day();
			// Checking the first radio fires the day handler, which saves and reloads through the
			// Cur_* indices and then sets Cur_Day itself; the assignment below repeats it.
			Rad_Day[0].Checked = true;
			Cur_Day = 0;
			Refresh_Form_Title();

			// Cur_Schedule is set after Load_* runs, and these read the Selected_* fields
			// instead.
			Cur_Schedule = Selected_Schedule;
			Enable_State(schedule[i].m_bTotalEnable, schedule[i].m_Season[0].m_bTotalEnable, schedule[i].m_Season[0].m_Day[0].m_bTotalEnable);
		}

		/// <summary>
		/// Each repaint also redraws the season connector lines on the detail page, without
		/// clearing first.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			_X = this.Location.X;
			_Y = this.Location.Y;
			if (g_ScreenState == ScreenState.Schedule_Info) PaintLines(true);
		}

		private void OnPaint_GroupBox(object sender, PaintEventArgs e)
		{
			GroupBox gb = (GroupBox)sender;
			int w = gb.Width, h = gb.Height;
			// The 2-pixel border is inset by its width so it stays inside the group box's client
			// area.
			e.Graphics.DrawRectangle(new Pen(Color.FromArgb(0, 153, 255), 2), new Rectangle(2, 1, w - 4, h - 3));
		}

		/// <summary>
		/// These three handlers only mark the model as modified; the values are copied in later by
		/// the Save_* methods.
		/// </summary>
		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			if (!event_trigger) return;
			m_bModified = true;
		}

		private void Weekday_Enable_Changed(object sender, EventArgs e)
		{
			if (!event_trigger) return;
			m_bModified = true;
		}

		private void Cbo_Dv_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!event_trigger) return;
			m_bModified = true;
		}
		#endregion

		#region "======My_Initial, UI, Button, and Label ======"
		/// <summary>
		/// Counts processes whose executable name matches the last '\\'-separated part of this
		/// assembly's CodeBase. It returns true as soon as a second match is found, and also when
		/// enumeration fails.
		/// </summary>
		private bool CheckProcessAlreadyExist()
		{
			List<ToolHelpApi.ProcEntry> plist = new List<ToolHelpApi.ProcEntry>();
			if (ToolHelpApi.ProcessEnumerator.Enumerate(ref plist))
			{
				string ReferenceDLL = Assembly.GetExecutingAssembly().GetName().CodeBase;
				string[] arrExpected = ReferenceDLL.Split(new char[] { '\\' });

				string ThisExeName = arrExpected[arrExpected.Length - 1];
				int count = 0;
				foreach (ToolHelpApi.ProcEntry pe in plist)
				{
					if (pe.ExeName == ThisExeName) count++;
					if (count > 1) return true;
				}
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Builds the code-made controls and the model with event_trigger off, so no handler writes
		/// back during setup. The model must exist before Read_Label_Name names it, and names must
		/// be read before any button copies its text.
		/// </summary>
		private void My_Initial()
		{
			event_trigger = false;
			Cbo_Dv.Items.Add("ON");
			Cbo_Dv.Items.Add("OFF");

			Lab_Sch.ForeColor = Color.Blue;
			Lab_Sea.ForeColor = Color.Blue;
			Lab_Day.ForeColor = Color.Blue;
			Lab_Always.ForeColor = Color.Blue;

			// Every target starts from the built-in name "Target n"; Read_Label_Name may then
			// overwrite it.
			schedule = new Target[10];
			for (int i = 0; i < 10; i++) schedule[i] = new Target(Schedule_String(i));

			// Must run before the button texts below, which copy the period-setting names it may
			// replace.
			Read_Label_Name();
			Btn_Sch1.Text = Target.m_PeriodSetting_name[0];
			Btn_Sch2.Text = Target.m_PeriodSetting_name[1];
			Btn_Sch3.Text = Target.m_PeriodSetting_name[2];
			Btn_Sch4.Text = Target.m_PeriodSetting_name[3];
			Btn_Sch5.Text = Target.m_PeriodSetting_name[4];

			// Prepare open&save file dialog
			saveFileDialog1.Filter = "log files (*.txt)|*.txt";
			saveFileDialog1.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
			openFileDialog1.Filter = "log files (*.txt)|*.txt";
			openFileDialog1.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
			openFileDialog1.FileName = "";

			// Create Target Buttom
			_Width = this.Width;
			_Height = this.Height;
			_X = this.Location.X;
			_Y = this.Location.Y;
			Btn_Target = new Button[10];
			Font F = new Font(new Button().Font.FontFamily, 20, FontStyle.Regular);
			for (int i = 0; i < 10; i++)
			{
				Btn_Target[i] = new Button();
				Btn_Target[i].Text = schedule[i].name;
				if (i != 9)
				{
					// Three buttons per row, 300 pixels apart horizontally and 140 apart
					// vertically; i = 4 lands at (320, 240). Target 10 gets a row of its own,
					// aligned with the middle column.
					Btn_Target[i].Location = new Point(20 + (i % 3) * 300, 100 + (i / 3) * 140);
				}
				else
				{
					Btn_Target[i].Location = new Point(320, 520);
				}
				Btn_Target[i].Size = new Size(280, 120);
				Btn_Target[i].Font = F;
				Btn_Target[i].UseVisualStyleBackColor = true;
				Btn_Target[i].Click += new System.EventHandler(this.Btn_Target_Click);
				this.Controls.Add(Btn_Target[i]);
			}
			// Adds " *" to the names of enabled targets.
			Refresh_Target_State();

			// Create comboBox
			Cbo_Sch.Items.Clear();
			for (int i = 0; i < 5; i++)
				Cbo_Sch.Items.Add(Target.m_PeriodSetting_name[i]);
			// Setting SelectedIndex fires Cbo_Sch_SelectedIndexChanged, which returns at once
			// because event_trigger is still off.
			Cbo_Sch.SelectedIndex = schedule[Cur_Schedule].m_Season[Cur_Season].m_Day[Cur_Day].m_iPS;
			// Create Season Button
			Btn_Sea = new Button[5];
			for (int i = 0; i < 5; i++)
			{
				Btn_Sea[i] = new Button();
				Btn_Sea[i].Text = Target.m_Season_name[i];
				Btn_Sea[i].Font = new System.Drawing.Font("PMingLiU", 11F, System.Drawing.FontStyle.Regular);
				Btn_Sea[i].UseVisualStyleBackColor = true;
				Btn_Sea[i].Size = new System.Drawing.Size(160, 50);
				Btn_Sea[i].Location = new Point(30 + i * 180, 250);
				Btn_Sea[i].Click += new System.EventHandler(this.Button_Season_Click);
				this.Controls.Add(Btn_Sea[i]);
			}

			// Create day radio button
			Rad_Day = new RadioButton[4];
			for (int i = 0; i < 4; i++)
			{
				Rad_Day[i] = new RadioButton();
				Rad_Day[i].Text = Target.m_Day_name[i];
				Rad_Day[i].Font = new System.Drawing.Font("PMingLiU", 10F, System.Drawing.FontStyle.Regular);
				Rad_Day[i].Size = new System.Drawing.Size(180, 30);
				Rad_Day[i].Location = new Point(20, 465 + i * 40);
				Rad_Day[i].CheckedChanged += new System.EventHandler(this.Day_Radio_Button_IndexChanged);
				this.Controls.Add(Rad_Day[i]);
			}

			Btn_Sch1.Click += new System.EventHandler(this.Btn_Sch_Click);
			Btn_Sch1.UseVisualStyleBackColor = true;
			Btn_Sch2.Click += new System.EventHandler(this.Btn_Sch_Click);
			Btn_Sch2.UseVisualStyleBackColor = true;
			Btn_Sch3.Click += new System.EventHandler(this.Btn_Sch_Click);
			Btn_Sch3.UseVisualStyleBackColor = true;
			Btn_Sch4.Click += new System.EventHandler(this.Btn_Sch_Click);
			Btn_Sch4.UseVisualStyleBackColor = true;
			Btn_Sch5.Click += new System.EventHandler(this.Btn_Sch_Click);
			Btn_Sch5.UseVisualStyleBackColor = true;

			Check_Sch_En.ForeColor = Color.Blue;
			Check_Sea_En.ForeColor = Color.Blue;
			Check_Day_En.ForeColor = Color.Blue;

			Cbo_Sch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Cbo_KeyPress_Handled);
			Cbo_Dv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Cbo_KeyPress_Handled);

			g_ScreenState = ScreenState.First_Page;

			// The CRC tables are filled here, before any transfer can compute a checksum.
			Table1 = new Byte[CRCTABLESIZE];
			Table2 = new Byte[CRCTABLESIZE];
			CRC.Init_CrcTable(Table1, Table2);

			Text_Integer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text_Integer_KeyPress_Handler);
			Text_Real.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text_Real_KeyPress_Handler);
			// Loads the last controller address and password, if the remember flag in
			// Schedule_info.bin is set.
			Read_IPandPwd();

			TabIndex_Form1();

			// Clears the flag in case any setup step above set it.
			m_bModified = false;

			Text_Title.TextChanged += new System.EventHandler(TextBox_TextChanged);
			Text_Integer.TextChanged += new EventHandler(TextBox_TextChanged);
			Text_Real.TextChanged += new EventHandler(TextBox_TextChanged);
			Check_Sun.CheckStateChanged += new EventHandler(Weekday_Enable_Changed);
			Check_Mon.CheckStateChanged += new EventHandler(Weekday_Enable_Changed);
			Check_Tue.CheckStateChanged += new EventHandler(Weekday_Enable_Changed);
			Check_Wed.CheckStateChanged += new EventHandler(Weekday_Enable_Changed);
			Check_Thu.CheckStateChanged += new EventHandler(Weekday_Enable_Changed);
			Check_Fri.CheckStateChanged += new EventHandler(Weekday_Enable_Changed);
			Check_Sat.CheckStateChanged += new EventHandler(Weekday_Enable_Changed);
			// Handlers become live only after all defaults are in place.
			event_trigger = true;
			FormClosing += new FormClosingEventHandler(Form_Closing);
		}

		#endregion

		/// <summary>
		/// Sets g_ScreenState and shows exactly the controls for that page.
		/// </summary>
		private void All_Component_Visible(ScreenState state)
		{
			g_ScreenState = state;
			switch (state)
			{
				case ScreenState.First_Page:
					// Target button
					foreach (Button target in Btn_Target) target.Visible = false;
					// Season button
					foreach (Button season in Btn_Sea) season.Visible = false;
					// Day radio button
					foreach (RadioButton day in Rad_Day) day.Visible = false;
					// Label
					label1.Visible = label2.Visible = label3.Visible = label4.Visible = label5.Visible = false;
					Lab_Always.Visible = false;
					Lab_Date_From.Visible = Lab_Date_To.Visible = false;
					Lab_Title.Visible = false;
					Text_Title.Visible = false;
					// Button
					Btn_From.Visible = Btn_To.Visible = false;
					Btn_Save.Visible = Btn_SendFile.Visible = false;
					Btn_Back.Visible = false;
					Btn_Sch1.Visible = Btn_Sch2.Visible = Btn_Sch3.Visible = Btn_Sch4.Visible = Btn_Sch5.Visible = false;
					Btn_PAC_Time.Visible = false;
					Btn_Help.Visible = true;
					// Check Box
					Check_Sch_En.Visible = Check_Sea_En.Visible = Check_Sea_Ev.Visible = Check_Day_En.Visible = false;
					Check_Sun.Visible = Check_Mon.Visible = Check_Tue.Visible = Check_Wed.Visible = Check_Thu.Visible = false;
					Check_Fri.Visible = Check_Sat.Visible = false;
					// Other
					Cbo_Dv.Visible = Text_Integer.Visible = Text_Real.Visible = false;
					Cbo_Sch.Visible = false;
					break;
				case ScreenState.Schedule_List:
					// Target button
					foreach (Button target in Btn_Target) target.Visible = true;
					// Season button
					foreach (Button season in Btn_Sea) season.Visible = false;
					// Day radio button
					foreach (RadioButton day in Rad_Day) day.Visible = false;
					// Label
					label1.Visible = label2.Visible = label3.Visible = label4.Visible = label5.Visible = false;
					Lab_Always.Visible = false;
					Lab_Date_From.Visible = Lab_Date_To.Visible = false;
					Lab_Title.Visible = true;
					Text_Title.Visible = true;
					// Button
					Btn_From.Visible = Btn_To.Visible = false;
					Btn_Save.Visible = Btn_SendFile.Visible = true;
					Btn_GetFile.Visible = Btn_Load.Visible = true;
					Btn_Back.Visible = false;
					Btn_New.Visible = false;
					Btn_Sch1.Visible = Btn_Sch2.Visible = Btn_Sch3.Visible = Btn_Sch4.Visible = Btn_Sch5.Visible = false;
					Btn_PAC_Time.Visible = true;
					Btn_Help.Visible = true;
					// Check Box
					Check_Sch_En.Visible = Check_Sea_En.Visible = Check_Sea_Ev.Visible = Check_Day_En.Visible = false;
					Check_Sun.Visible = Check_Mon.Visible = Check_Tue.Visible = Check_Wed.Visible = Check_Thu.Visible = false;
					Check_Fri.Visible = Check_Sat.Visible = false;
					// Other
					Cbo_Dv.Visible = Text_Integer.Visible = Text_Real.Visible = false;
					Cbo_Sch.Visible = false;
					// On the list page, Save sits at the top-left corner next to Send.
					Btn_Save.Location = new Point(0, 0);
					break;
				case ScreenState.Schedule_Info:
					// Target button
					foreach (Button target in Btn_Target) target.Visible = false;
					// Season button
					foreach (Button season in Btn_Sea) season.Visible = true;
					// Day radio button
					foreach (RadioButton day in Rad_Day) day.Visible = true;
					// Label
					label1.Visible = label2.Visible = label3.Visible = label4.Visible = label5.Visible = true;
					Lab_Always.Visible = true;
					Lab_Date_From.Visible = Lab_Date_To.Visible = true;
					Lab_Title.Visible = false;
					Text_Title.Visible = false;
					// Button
					Btn_From.Visible = Btn_To.Visible = true;
					Btn_SendFile.Visible = false;
					Btn_Save.Visible = true;
					Btn_GetFile.Visible = Btn_Load.Visible = false;
					Btn_Back.Visible = true;
					Btn_Sch1.Visible = Btn_Sch2.Visible = Btn_Sch3.Visible = Btn_Sch4.Visible = Btn_Sch5.Visible = true;
					Btn_PAC_Time.Visible = false;
					Btn_Help.Visible = false;
					// Check Box
					Check_Sch_En.Visible = Check_Sea_En.Visible = Check_Sea_Ev.Visible = Check_Day_En.Visible = true;
					Check_Sun.Visible = Check_Mon.Visible = Check_Tue.Visible = Check_Wed.Visible = Check_Thu.Visible = true;
					Check_Fri.Visible = Check_Sat.Visible = true;
					// Other
					Cbo_Dv.Visible = Text_Integer.Visible = Text_Real.Visible = true;
					Cbo_Sch.Visible = true;
					// On the detail page Send is hidden, so Save moves into its place.
					Btn_Save.Location = new Point(Btn_SendFile.Location.X, Btn_SendFile.Location.Y);
					break;
			}
			// These labels stay hidden on every page. Btn_Date is shown only by Holiday3_Selected,
			// when the special day is chosen.
			Lab_Sch.Visible = Lab_Sea.Visible = Lab_Day.Visible = false;
			Btn_Date.Visible = false;
		}

		/// <summary>
		/// The stored name is everything after the first colon, trimmed, so "1: Pump: A" gives
		/// "Pump: A". An empty result falls back to the built-in name. If the file cannot be
		/// opened, all built-in names stay.
		/// </summary>
		private void Read_Label_Name()
		{
			string[] str = new string[2];
			string read;
			string path = Application.StartupPath + "\\Label_Name.txt";
			try
			{
				// Catching IOException also covers FileNotFoundException and
				// DirectoryNotFoundException, which derive from it.
				sr = new StreamReader(path);
			}
			catch (IOException)
			{
				return;
			}

			// Label_Name.txt is read as 24 lines in fixed order: 10 targets, 5 seasons, 4 day
			// types and 5 schedules. Each line is "key: name"; a missing line keeps the built-in
			// name.
			for (int i = 0; i < 10; i++)
			{
				read = sr.ReadLine();
				if (read == null || read.IndexOf(":") < 0) schedule[i].name = Schedule_String(i);
				else
				{
					str = read.Split(new char[] { ':' });
					schedule[i].name = read.Remove(0, str[0].Length + 1).Trim();
					schedule[i].name = schedule[i].name.Length == 0 ? Schedule_String(i) : schedule[i].name;
				}
			}

			for (int i = 0; i < 5; i++)
			{
				read = sr.ReadLine();
				if (read == null || read.IndexOf(":") < 0) Target.m_Season_name[i] = Season_String(i);
				else
				{
					str = read.Split(new char[] { ':' });
					Target.m_Season_name[i] = read.Remove(0, str[0].Length + 1).Trim();
					Target.m_Season_name[i] = Target.m_Season_name[i].Length == 0 ? Season_String(i) : Target.m_Season_name[i];
				}
			}

			for (int i = 0; i < 4; i++)
			{
				read = sr.ReadLine();
				if (read == null || read.IndexOf(":") < 0) Target.m_Day_name[i] = Day_String(i);
				else
				{
					str = read.Split(new char[] { ':' });
					Target.m_Day_name[i] = read.Remove(0, str[0].Length + 1).Trim();
					Target.m_Day_name[i] = Target.m_Day_name[i].Length == 0 ? Day_String(i) : Target.m_Day_name[i];
				}
			}

			for (int i = 0; i < 5; i++)
			{
				read = sr.ReadLine();
				if (read == null || read.IndexOf(":") < 0) Target.m_PeriodSetting_name[i] = PeriodSetting_String(i);
				else
				{
					str = read.Split(new char[] { ':' });
					Target.m_PeriodSetting_name[i] = read.Remove(0, str[0].Length + 1).Trim();
					Target.m_PeriodSetting_name[i] = Target.m_PeriodSetting_name[i].Length == 0 ? PeriodSetting_String(i) : Target.m_PeriodSetting_name[i];
				}
			}
			sr.Close();
		}

		/// <summary>
		/// Numbers every control in one sequence: top buttons, title, target buttons, then the
		/// detail controls from target level down to the period buttons.
		/// </summary>
		private void TabIndex_Form1()
		{
			int i = 0;
			Btn_New.TabIndex = i++;
			Btn_Save.TabIndex = i++;
			Btn_SendFile.TabIndex = i++;
			Btn_PAC_Time.TabIndex = i++;
			Btn_Load.TabIndex = i++;
			Btn_GetFile.TabIndex = i++;
			Btn_Help.TabIndex = i++;
			Text_Title.TabIndex = i++;
			for (int k = 0; k < 10; k++)
				Btn_Target[k].TabIndex = i++;
			Btn_Back.TabIndex = i++;

			Check_Sch_En.TabIndex = i++;
			Cbo_Dv.TabIndex = i++;
			Text_Integer.TabIndex = i++;
			Text_Real.TabIndex = i++;
			Check_Sea_En.TabIndex = i++;
			Check_Sea_Ev.TabIndex = i++;
			Btn_From.TabIndex = i++;
			Btn_To.TabIndex = i++;
			for (int k = 0; k < 5; k++)
				Btn_Sea[k].TabIndex = i++;
			Check_Day_En.TabIndex = i++;
			for (int k = 0; k < 4; k++)
				Rad_Day[k].TabIndex = i++;
			Cbo_Sch.TabIndex = i++;
			Check_Sun.TabIndex = i++;
			Check_Mon.TabIndex = i++;
			Check_Tue.TabIndex = i++;
			Check_Wed.TabIndex = i++;
			Check_Thu.TabIndex = i++;
			Check_Fri.TabIndex = i++;
			Check_Sat.TabIndex = i++;
			Btn_Date.TabIndex = i++;
			Btn_Sch1.TabIndex = i++;
			Btn_Sch2.TabIndex = i++;
			Btn_Sch3.TabIndex = i++;
			Btn_Sch4.TabIndex = i++;
			Btn_Sch5.TabIndex = i++;
		}

		/// <summary>
		/// Going back to the list resets the Cur_* indices, so the next target opens on season 0
		/// and day 0.
		/// </summary>
		private void Refresh_UI_Page(ScreenState state)
		{
			All_Component_Visible(state);
			if (state == ScreenState.Schedule_List)
			{
				Refresh_Target_State();
				this.PaintLines(false);
				Cur_Schedule = 0;
				Cur_Season = 0;
				Cur_Day = 0;
			}
		}

		/// <summary>
		/// Draws the frame that links the selected season button to the detail area: a fixed bar
		/// between two verticals, and a path from the bottom centre of the button down to the bar.
		/// When IsRepaint is false, the area below the buttons and the highlight around Cur_Season
		/// are erased first.
		/// </summary>
		private void PaintLines(bool IsRepaint)
		{
			// Unchange // Vertical left
			Point fixed1 = new Point(240, 395), fixed1_up = new Point(fixed1.X, fixed1.Y - 10);
			// Vertical right
			Point fixed2 = new Point(743, 395), fixed2_up = new Point(fixed2.X, fixed2.Y - 10);
			// Row
			Point[] fixed3 = new Point[] { fixed1, fixed1_up, fixed2_up, fixed2 };

			// Change
			// Start From Btn_Cur_Season
			Point head = new Point(Btn_Sea[Selected_Season].Location.X + Btn_Sea[Selected_Season].Width / 2, Btn_Sea[Selected_Season].Location.Y + Btn_Sea[Selected_Season].Height);
			// Two point to fixed1_up
			Point chang2 = new Point(head.X, fixed1_up.Y);
			// The path from the season button ends at the midpoint of the fixed bar.
			Point chang3 = new Point((fixed1_up.X + fixed2_up.X) / 2, fixed1_up.Y);
			Point[] change = new Point[] { head, chang2, chang3 };

			// Clear paint region
			Rectangle clear = new Rectangle(0, head.Y + 2, this.Width, this.Height - head.Y - 2);
			// The graphics object and all pens and brushes made here are disposed at the end of
			// the method.
			SolidBrush b = new SolidBrush(this.BackColor);
			Graphics g = this.CreateGraphics();

			// Draw changes
			Pen p = new Pen(Color.FromArgb(0, 153, 255), 2);

			// Draw box on relative time
			Rectangle rec1 = new Rectangle(Btn_Sea[Cur_Season].Location.X - 1, Btn_Sea[Cur_Season].Location.Y - 1, Btn_Sea[Cur_Season].Width + 2, Btn_Sea[Cur_Season].Height + 2);
			Rectangle rec2 = new Rectangle(Btn_Sea[Selected_Season].Location.X - 1, Btn_Sea[Selected_Season].Location.Y - 1, Btn_Sea[Selected_Season].Width + 2, Btn_Sea[Selected_Season].Height + 2);

			Pen del_p = new Pen(this.BackColor, 2);
			Pen draw_p = new Pen(Color.FromArgb(0, 153, 255), 2);
			Rectangle draw_gbEvery = new Rectangle(5, 395, 476, 286);
			Rectangle draw_gbCalendar = new Rectangle(609, 395, 268, 286);
			// Load_Season calls this before Cur_Season is updated, so rec1 outlines the old
			// season, which is erased, and rec2 outlines the new one, which is drawn.
			if (!IsRepaint) // Delete first
			{
				g.FillRectangle(b, clear);
				g.DrawRectangle(del_p, rec1);
			}

			if (g_ScreenState == ScreenState.Schedule_Info) // Draw
			{
				g.DrawLines(p, fixed3);
				g.DrawLines(p, change);
				g.DrawRectangle(draw_p, rec2);
				g.DrawRectangle(draw_p, draw_gbEvery);
				g.DrawRectangle(draw_p, draw_gbCalendar);
			}
			g.Dispose(); b.Dispose(); p.Dispose(); del_p.Dispose(); draw_p.Dispose();
		}

		/// <summary>
		/// On OK, stores the picked date in date and its text in Date_For_Show, with a year unless
		/// the season repeats every year. The dialog is closed on both paths. The lower bound is
		/// fixed and the season's To date goes in as the second argument.
		/// </summary>
		private bool Season_Date_Selection_From(ref DateTime date)
		{
			Calendar selection = new Calendar(new DateTime(2000, 1, 1), schedule[Cur_Schedule].m_Season[Cur_Season].m_Date_To, date);
			if (selection.ShowDialog() == DialogResult.OK)
			{
				Date_For_Show = Date_Proc(selection.for_return, !schedule[Cur_Schedule].m_Season[Cur_Season].m_bEveryYear);
				date = selection.for_return;
				selection.Close();
				return true;
			}
			selection.Close();
			return false;
		}

		private bool Season_Date_Selection_To(ref DateTime date)
		{
			// Mirrors Season_Date_Selection_From, with the season's From date as the first
			// argument and MonthCalendar's largest date as the second.
			Calendar selection = new Calendar(schedule[Cur_Schedule].m_Season[Cur_Season].m_Date_From, new MonthCalendar().MaxDate, date);
			if (selection.ShowDialog() == DialogResult.OK)
			{
				Date_For_Show = Date_Proc(selection.for_return, !schedule[Cur_Schedule].m_Season[Cur_Season].m_bEveryYear);
				date = selection.for_return;
				selection.Close();
				return true;
			}
			selection.Close();
			return false;
		}

		#region "======Helper Method======"
		/// <summary>
		/// Month 3 and day 5 give "Mar/05", or "&lt;year&gt;/Mar/05" when With_Year is true. The
		/// day always has two digits.
		/// </summary>
		public static string Date_Proc(DateTime date, bool With_Year)
		{
			string Month;
			string Day;
			string year;
			switch (date.Month)
			{
				case 1: Month = "Jan"; break;
				case 2: Month = "Feb"; break;
				case 3: Month = "Mar"; break;
				case 4: Month = "Apr"; break;
				case 5: Month = "May"; break;
				case 6: Month = "Jun"; break;
				case 7: Month = "Jul"; break;
				case 8: Month = "Aug"; break;
				case 9: Month = "Sep"; break;
				case 10: Month = "Oct"; break;
				case 11: Month = "Nov"; break;
				case 12: Month = "Dec"; break;
				default: Month = ""; break;
			}
			Day = date.Day.ToString("00");
			if (With_Year)
			{
				year = date.Year.ToString();
				return year + "/" + Month + "/" + Day;
			}
			else return Month + "/" + Day;
		}

		/// <summary>
		/// This overload names weekdays 0 to 6; the int overload below names day types 0 to 3. C#
		/// picks the overload from the argument's type, so a day7 value gets the weekday name.
		/// </summary>
		public static string Day_String(day7 day)
		{
			switch (day)
			{
				case day7.Sun: return "Sunday";
				case day7.Mon: return "Monday";
				case day7.Tue: return "Tuesday";
				case day7.Wed: return "Wednesday";
				case day7.Thu: return "Thursday";
				case day7.Fri: return "Friday";
				case day7.Sat: return "Saturday";
				default: return "";
			}
		}

		public static string Day_String(int day)
		{
			switch (day)
			{
				case 0: return "Normal day";
				case 1: return "Holiday 1";
				case 2: return "Holiday 2";
				case 3: return "Special day";
				default: return "";
			}
		}

		/// <summary>
		/// 0 gives "Season Always", and any other n gives "Season n".
		/// </summary>
		public static string Season_String(int sea)
		{
			if (sea == 0) return "Season Always";
			return "Season " + Convert.ToString(sea);
		}

		public static string Schedule_String(int sch)
		{
			// Targets are numbered from 1 in their names, so index 0 becomes "Target 1".
			return "Target " + Convert.ToString(sch + 1);
		}

		public static string PeriodSetting_String(int index)
		{
			return "Schedule " + (index + 1).ToString();
		}

		/// <summary>
		/// Appends " *" to each enabled target's button text.
		/// </summary>
		private void Refresh_Target_State()
		{
			for (int i = 0; i < 10; i++)
			{
				Btn_Target[i].Text = schedule[i].name + (schedule[i].m_bTotalEnable ? " *" : "");
			}
		}

		private void Refresh_Season_State()
		{
			for (int i = 0; i < 5; i++)
				Btn_Sea[i].Text = Target.m_Season_name[i] + (schedule[Selected_Schedule].m_Season[i].m_bTotalEnable ? " *" : "");
		}

		/// <summary>
		/// On the detail page the window title shows the path "target &gt; season &gt; day".
		/// Everywhere else it shows the plain name.
		/// </summary>
		private void Refresh_Form_Title()
		{
			string str = "Schedule-Control Utility";
			if (g_ScreenState == ScreenState.Schedule_Info)
			{
				int i = Selected_Schedule, j = Selected_Season, k = Selected_Day;
				str = str + "                  " + schedule[i].name + " > " + Target.m_Season_name[j] + " > " + Target.m_Day_name[k];
			}
			this.Text = str;
		}

		/// <summary>
		/// Appends " *" to each period setting that has at least one enabled period. The combo
		/// items get the same text, with event_trigger off so any event raised by replacing items
		/// is ignored. Each weekday radio then shows its applied setting, or " !!!" when that
		/// setting has no enabled period.
		/// </summary>
		private void Refresh_Schedule_Routine(int sch, int sea)
		{
			Btn_Sch1.Text = Target.m_PeriodSetting_name[0] + (schedule[sch].m_Season[sea].m_PS[0].m_bUsed ? " *" : "");
			Btn_Sch2.Text = Target.m_PeriodSetting_name[1] + (schedule[sch].m_Season[sea].m_PS[1].m_bUsed ? " *" : "");
			Btn_Sch3.Text = Target.m_PeriodSetting_name[2] + (schedule[sch].m_Season[sea].m_PS[2].m_bUsed ? " *" : "");
			Btn_Sch4.Text = Target.m_PeriodSetting_name[3] + (schedule[sch].m_Season[sea].m_PS[3].m_bUsed ? " *" : "");
			Btn_Sch5.Text = Target.m_PeriodSetting_name[4] + (schedule[sch].m_Season[sea].m_PS[4].m_bUsed ? " *" : "");
			event_trigger = false;
			Cbo_Sch.Items[0] = Btn_Sch1.Text;
			Cbo_Sch.Items[1] = Btn_Sch2.Text;
			Cbo_Sch.Items[2] = Btn_Sch3.Text;
			Cbo_Sch.Items[3] = Btn_Sch4.Text;
			Cbo_Sch.Items[4] = Btn_Sch5.Text;
			event_trigger = true;

			for (int day = 0; day < 4; day++)
			{
				if (day != 3)
				{
					Rad_Day[day].Text = Target.m_Day_name[day] + (schedule[sch].m_Season[sea].m_Day[day].m_bTotalEnable ? " (" + Target.m_PeriodSetting_name[schedule[sch].m_Season[sea].m_Day[day].m_iPS] + (schedule[sch].m_Season[sea].m_PS[schedule[sch].m_Season[sea].m_Day[day].m_iPS].m_bUsed ? " *" : " !!!") + ")" : "");
				}
				else
				{
					Rad_Day[day].Text = Target.m_Day_name[day] + (schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable ? " *" : "");
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Appends ".txt" when absent. FileMode.Create truncates an existing file. If the file
		/// cannot be opened, a warning is shown and nothing is written. Clear_ByteBuffer must run
		/// first so the serialization starts at offset 0.
		/// </summary>
		private void Write_File()
		{
			string file_name = "";

			try
			{
				file_name = saveFileDialog1.FileName.EndsWith(".txt") ? saveFileDialog1.FileName : saveFileDialog1.FileName + ".txt";
				write_stream = new FileStream(file_name, FileMode.Create);
			}
			catch (IOException)
			{
				MessageBox.Show(
					string.Format("The {0} file might be used by some program.", file_name),
					"Warning",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
				return;
			}

			Clear_ByteBuffer();

			Write_Title_Schedule_Enable();
			for (int i = 0; i < 10; i++)
				Write_Schedule(i);

			Write_BufferToFile();

			write_stream.Close();
			MessageBox.Show("Saving complete.");
		}

		private void Write_Title_Schedule_Enable()
		{
			Write_ByteBuffer(Title + "\r\n");
			for (int i = 0; i < 10; i++)
			{
				if (i != 9)
				{
					b_buf[pos_to_write++] = (schedule[i].m_bTotalEnable ? (byte)'1' : (byte)'0');
					b_buf[pos_to_write++] = (byte)',';
				}
				else
				{
					b_buf[pos_to_write++] = (schedule[i].m_bTotalEnable ? (byte)'1' : (byte)'0');
					b_buf[pos_to_write++] = (byte)'\r';
					b_buf[pos_to_write++] = (byte)'\n';
				}
			}
		}

		/// <summary>
		/// The first line per target holds five season enables, the boolean, the integer and the
		/// real. The real uses invariant culture so the decimal point is '.' in any locale,
		/// matching the reader. Five date lines follow, then a day block and a period block for
		/// each season.
		/// </summary>
		private void Write_Schedule(int sch_index)
		{
			for (int sea_index = 0; sea_index < 5; sea_index++)
			{
				b_buf[pos_to_write++] = (schedule[sch_index].m_Season[sea_index].m_bTotalEnable ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
			}
			b_buf[pos_to_write++] = (schedule[sch_index].m_bBoolean ? (byte)'1' : (byte)'0');
			b_buf[pos_to_write++] = (byte)',';
			Write_ByteBuffer(schedule[sch_index].m_iInteger, false);
			Write_ByteBuffer((schedule[sch_index].m_fReal).ToString(CultureInfo.InvariantCulture) + "\r\n");

			// From ~ To
			for (int i = 0; i < 5; i++)
				Write_Season_From_To(sch_index, i);

			// Day setting
			for (int i = 0; i < 5; i++)
			{
				Write_Season_Day_Setting(sch_index, i);
				Write_Season_Day_Period_Setting(sch_index, i);
			}
		}

		private void Write_Season_From_To(int sch_index, int sea_index)
		{
			// Season 0 has no dates, so six zeros hold its line; the reader reads that line and
			// skips it.
			if (sea_index == 0)
			{
				b_buf[pos_to_write++] = (byte)'0'; b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (byte)'0'; b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (byte)'0'; b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (byte)'0'; b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (byte)'0'; b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (byte)'0'; b_buf[pos_to_write++] = (byte)'\r';
				b_buf[pos_to_write++] = (byte)'\n';
			}
			else if (!schedule[sch_index].m_Season[sea_index].m_bEveryYear)
			{
				// 2 = date from
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_From.Year, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_From.Month, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_From.Day, false);
				// 5 = date to
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_To.Year, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_To.Month, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_To.Day, true);
			}
			else
			{
				// 2 = date from
				Write_ByteBuffer(1999, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_From.Month, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_From.Day, false);
				// 5 = date to
				Write_ByteBuffer(1999, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_To.Month, false);
				Write_ByteBuffer(schedule[sch_index].m_Season[sea_index].m_Date_To.Day, true);
			}
		}

		/// <summary>
		/// Writes one line of four enables (three day types plus the special day), three lines of
		/// seven weekday flags (Sunday to Saturday) each followed by a 1-based period-setting
		/// number, then one line of special-date slots.
		/// </summary>
		private void Write_Season_Day_Setting(int sch, int sea)
		{
			// 4 = total enable
			for (int day = 0; day < 3; day++)
			{
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bTotalEnable ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
			}
			b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable ? (byte)'1' : (byte)'0');
			b_buf[pos_to_write++] = (byte)'\r';
			b_buf[pos_to_write++] = (byte)'\n';

			for (int day = 0; day < 3; day++)
			{
				// 7 = day check + PS
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[0] ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[1] ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[2] ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[3] ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[4] ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[5] ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
				b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[6] ? (byte)'1' : (byte)'0');
				b_buf[pos_to_write++] = (byte)',';
				// The period-setting index is written 1-based. The reader takes a single character
				// and subtracts '0' and 1, so only values 1 to 9 read back.
				Write_ByteBuffer(schedule[sch].m_Season[sea].m_Day[day].m_iPS + 1, true);
			}
			for (int i = 0; i < MaxDateNum; i++)
			{
				if (!schedule[sch].m_Season[sea].m_Special_Day.m_bDate_modified[i])
				{
					// An unused slot is written as "0,1,0,0,0": unchecked, setting 1, and a year
					// of 0, which the reader treats as an empty slot.
					b_buf[pos_to_write++] = (byte)'0';
					b_buf[pos_to_write++] = (byte)',';
					b_buf[pos_to_write++] = (byte)'1';
					b_buf[pos_to_write++] = (byte)',';
					b_buf[pos_to_write++] = (byte)'0';
					b_buf[pos_to_write++] = (byte)',';
					b_buf[pos_to_write++] = (byte)'0';
					b_buf[pos_to_write++] = (byte)',';
					b_buf[pos_to_write++] = (byte)'0';
					// Only the last slot ends the line. Every other slot ends with a comma.
					if (i != MaxDateNum - 1) b_buf[pos_to_write++] = (byte)',';
					else { b_buf[pos_to_write++] = (byte)'\r'; b_buf[pos_to_write++] = (byte)'\n'; }
				}
				else
				{
					b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_Special_Day.m_bCheck_Date[i] ? (byte)'1' : (byte)'0');
					b_buf[pos_to_write++] = (byte)',';
					// A used slot writes its check flag, its 1-based setting, then year, month and
					// day. Only the last slot ends the line.
					Write_ByteBuffer(schedule[sch].m_Season[sea].m_Special_Day.m_iPS[i] + 1, false);
					Write_ByteBuffer(schedule[sch].m_Season[sea].m_Special_Day.m_Date[i].Year, false);
					Write_ByteBuffer(schedule[sch].m_Season[sea].m_Special_Day.m_Date[i].Month, false);
					Write_ByteBuffer(schedule[sch].m_Season[sea].m_Special_Day.m_Date[i].Day, i == MaxDateNum - 1);
				}
			}
		}


		/// <summary>
		/// Each period setting becomes one line of 15 periods of 8 fields: enable, from hour, from
		/// minute, to hour, to minute, boolean, integer and real. The reader's field order follows
		/// this.
		/// </summary>
		private void Write_Season_Day_Period_Setting(int sch, int sea)
		{
			for (int PS_index = 0; PS_index < 5; PS_index++)
			{
				// Write period setting
				for (int period_index; PS_index < 5; PS_index++)
				{
					for (period_index = 0; period_index < PSNUM; period_index++)
					{
						b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_PS[PS_index].m_bCheck_Period[period_index] ? (byte)'1' : (byte)'0');
						b_buf[pos_to_write++] = (byte)',';

						Write_ByteBuffer(schedule[sch].m_Season[sea].m_PS[PS_index].m_iHour_From[period_index], false);
						Write_ByteBuffer(schedule[sch].m_Season[sea].m_PS[PS_index].m_iMinute_From[period_index], false);
						Write_ByteBuffer(schedule[sch].m_Season[sea].m_PS[PS_index].m_iHour_To[period_index], false);
						Write_ByteBuffer(schedule[sch].m_Season[sea].m_PS[PS_index].m_iMinute_To[period_index], false);

						b_buf[pos_to_write++] = (schedule[sch].m_Season[sea].m_PS[PS_index].m_bBoolean[period_index] ? (byte)'1' : (byte)'0');
						b_buf[pos_to_write++] = (byte)',';
						Write_ByteBuffer(schedule[sch].m_Season[sea].m_PS[PS_index].m_iInteger[period_index], false);
						// The last period's real value closes the line.
						if (period_index != PSNUM - 1)
						{
							// Every period but the last is followed by a comma; the last one
							// closes the line.
							Write_ByteBuffer(schedule[sch].m_Season[sea].m_PS[PS_index].m_dReal[period_index].ToString(CultureInfo.InvariantCulture) + ",");
						}
						else // end
						{
							Write_ByteBuffer(schedule[sch].m_Season[sea].m_PS[PS_index].m_dReal[period_index].ToString(CultureInfo.InvariantCulture) + "\r\n");
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts the text from UTF-16 to the system's default code page. This matches the
		/// Encoding.Default decoding of the title in Read_Total.
		/// </summary>
		private void Write_ByteBuffer(string text)
		{
			byte[] unicode_bytes = System.Text.Encoding.Unicode.GetBytes(text);
			byte[] default_bytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, unicode_bytes);

			for (int i = 0; i < default_bytes.Length; i++)
				b_buf[pos_to_write++] = default_bytes[i];
		}

		/// <summary>
		/// Writes an optional '-' and then the decimal digits, most significant first. For 305 the
		/// count loop stops at 3 because 305 / 1000 is 0, and the digits come out as (305/100)%10 =
		/// 3, then 0, then 5. Zero writes "0". A line end or a comma follows.
		/// </summary>
		private void Write_ByteBuffer(int i_value, bool EndLine)
		{
			if (i_value < 0)
			{
				b_buf[pos_to_write++] = (byte)'-';
				i_value *= -1;
			}

			int digit;
			if (i_value != 0) for (digit = 0; i_value / pow(10, digit) > 0; digit++) ;
			else digit = 1;

			for (int i = digit - 1; i > -1; i--)
			{
				b_buf[pos_to_write++] = (byte)((i_value / pow(10, i)) % 10 + '0');
			}

			if (EndLine)
			{
				b_buf[pos_to_write++] = (byte)'\r';
				b_buf[pos_to_write++] = (byte)'\n';
			}
			else b_buf[pos_to_write++] = (byte)',';
		}

		/// <summary>
		/// Integer power by repeated multiplication; y = 0 gives 1.
		/// </summary>
		private int pow(int x, int y)
		{
			int ans = 1;
			for (int i = 0; i < y; i++)
				ans *= x;
			return ans;
		}

		private void Write_BufferToFile()
		{
			// Writes bytes 0 to pos_to_write - 1, then clears the buffer so the next use starts
			// from 0.
			for (int i = 0; i < pos_to_write; i++)
				write_stream.WriteByte(b_buf[i]);
			Clear_ByteBuffer();
		}

		/// <summary>
		/// Zeroes all of b_buf, not only the used part. Beyond the written data, ReadLine_Byte then
		/// finds no '\r' and throws instead of picking up stale lines.
		/// </summary>
		private void Clear_ByteBuffer()
		{
			for (int i = 0; i < b_buf.Length; i++)
				b_buf[i] = 0;
			pos_to_read = 0;
			pos_to_write = 0;
		}

		#endregion

		#region Read
		private void Read_File()
		{
			// Read_FileToBuffer sits outside the try block, so an exception from opening the file
			// goes to the caller.
			Read_FileToBuffer();
			try
			{
				// On any parse failure Read_Total resets all targets to defaults through
				// Read_File_Exception_Routine and then throws, so a bad file never leaves
				// half-loaded settings.
				Read_Total();
			}
			catch (Exception)
			{
				return;
			}

			// Runs only after a successful parse; a failed parse has already refreshed the buttons
			// inside Read_File_Exception_Routine.
			Refresh_Target_State();
			Clear_ByteBuffer();
		}

		/// <summary>
		/// Parses b_buf from pos_to_read in the order the Write_* methods produced it: the title
		/// line, the target-enable line, then ten target blocks. Every failure resets the model
		/// through Read_File_Exception_Routine and rethrows to the caller.
		/// </summary>
		private void Read_Total()
		{
			const byte dif = (byte)',';
			const byte enable = (byte)'1';
			// Title
			byte[] title;
			try
			{
				title = ReadLine_Byte(b_buf, pos_to_read);
			}
			catch (Exception)
			{
				Read_File_Exception_Routine();
				throw;
			}
			// The title is decoded with the default code page, matching Write_ByteBuffer(string).
			Title = System.Text.Encoding.Default.GetString(title, 0, title.Length);
			// Total Enable
			try
			{
				title = ReadLine_Byte(b_buf, pos_to_read);
			}
			catch (Exception)
			{
				Read_File_Exception_Routine();
				throw;
			}
			int schedule_num = 0;
			// Each byte that is not a comma counts as one flag, in order. Only the first ten are
			// used, and targets beyond a short line keep their current enable.
			for (int i = 0; i < title.Length; i++)
			{
				if (title[i] != dif && schedule_num < 10) schedule[schedule_num++].m_bTotalEnable = title[i] == enable;
			}

			for (int i = 0; i < 10; i++)
			{
				try
				{
					Read_Schedule(i);
				}
				catch (Exception)
				{
					Read_File_Exception_Routine();
					throw;
				}
			}
			// The title box is set last, so a failed read leaves it as it was.
			Text_Title.Text = Title;
		}

		/// <summary>
		/// Reads the target's header line; fields 0 to 4 are the season enables, 5 the boolean, 6
		/// the integer and 7 the real, in invariant culture. Then it reads the five date lines and
		/// the five day and period blocks in the same order as Write_Schedule.
		/// </summary>
		private void Read_Schedule(int sch)
		{
			const byte enable = (byte)'1';
			byte[] read = ReadLine_Byte(b_buf, pos_to_read);
			byte[][] value = Parse_Byte_Arr(read, ',');

			for (int i = 0; i < 8; i++)
			{
				if (i < 5) schedule[sch].m_Season[i].m_bTotalEnable = (value[i][0] == enable);
				else if (i == 5) schedule[sch].m_bBoolean = (value[i][0] == enable);
				else if (i == 6) schedule[sch].m_iInteger = Byte_To_Int(value[i]);
				else if (i == 7) schedule[sch].m_fReal = Convert.ToDouble(Byte_To_Str(value[i]), CultureInfo.InvariantCulture);
			}

			for (int i = 0; i < 5; i++)
			{
				Read_Season_From_To(sch, i);
			}

			for (int i = 0; i < 5; i++)
			{
				Read_Season_Day_Setting(sch, i);
				Read_Season_Day_Period_Setting(sch, i);
			}
		}

		private void Read_Season_From_To(int sch, int sea)
		{
			// The line is read even for season 0, so pos_to_read stays in step with the writer.
			byte[] read = ReadLine_Byte(b_buf, pos_to_read);
			byte[][] value = Parse_Byte_Arr(read, ',');

			if (sea == 0) // Default
				return;

			// A year of "1999" marks an every-year season. Any other year is taken as a fixed date
			// range.
			if (Byte_To_Str(value[0]) != "1999")
			{
				schedule[sch].m_Season[sea].m_Date_From = new DateTime(Byte_To_Int(value[0]), Byte_To_Int(value[1]), Byte_To_Int(value[2]));
				schedule[sch].m_Season[sea].m_Date_To = new DateTime(Byte_To_Int(value[3]), Byte_To_Int(value[4]), Byte_To_Int(value[5]));
				schedule[sch].m_Season[sea].m_bEveryYear = false;
			}
			else
			{
				// Every-year dates are rebuilt in the current year, so the calendar and checks
				// work with real dates; only month and day are compared for them.
				int this_year = System.DateTime.Today.Year;
				schedule[sch].m_Season[sea].m_Date_From = new DateTime(this_year, Byte_To_Int(value[1]), Byte_To_Int(value[2]));
				schedule[sch].m_Season[sea].m_Date_To = new DateTime(this_year, Byte_To_Int(value[4]), Byte_To_Int(value[5]));
				schedule[sch].m_Season[sea].m_bEveryYear = true;
			}
		}

		/// <summary>
		/// Reads the enables line, three weekday lines and the special-date line written by
		/// Write_Season_Day_Setting. Commas are skipped byte by byte on the first four lines, so
		/// each flag has to be a single character.
		/// </summary>
		private void Read_Season_Day_Setting(int sch, int sea)
		{
			const byte dif = (byte)',';
			const byte enable = (byte)'1', disable = (byte)'0';

			// Weekday allowed, Weekday(check day option)
			// Allowed key readin
			byte[] read = ReadLine_Byte(b_buf, pos_to_read);
			int count = 0;
			for (int i = 0; i < read.Length; i++)
			{
				if (read[i] != dif)
				{
					// The first three flags go to the day types, the fourth to the special day;
					// further flags are ignored.
					if (count < 3) schedule[sch].m_Season[sea].m_Day[count++].m_bTotalEnable = (read[i] == enable);
					else if (count == 3) schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable = (read[i] == enable);
				}
			}

			// Weekday reading
			count = 0;
			for (; count < 4; count++)
			{
				read = ReadLine_Byte(b_buf, pos_to_read);

				if (count != 3)
				{
					int index = 0;
					for (int i = 0; i < read.Length; i++)
					{
						if (read[i] != dif)
						{
							// After the seven weekday flags, the eighth character is the
							// period-setting digit: '3' gives 3 - 1 = 2.
							if (index != 7) schedule[sch].m_Season[sea].m_Day[count].m_bCheck_Day[index++] = (read[i] == enable);
							else schedule[sch].m_Season[sea].m_Day[count].m_iPS = read[i] - disable - 1;
						}
					}
				}
				else
				{
					// The special-date line holds 50 slots of 5 fields. Slot i starts at field i *
					// 5, so slot 2 uses fields 10 to 14.
					byte[][] value = Parse_Byte_Arr(read, ',');
					for (int i = 0; i < MaxDateNum; i++)
					{
						int delta = i * 5;
						schedule[sch].m_Season[sea].m_Special_Day.m_bCheck_Date[i] = (value[delta][0] == enable);
						schedule[sch].m_Season[sea].m_Special_Day.m_iPS[i] = value[delta + 1][0] - disable - 1;
						// A year field starting with '0' marks an empty slot. It gets a default
						// DateTime and is marked unmodified, which the special-date checks treat
						// as the end of the list.
						if (value[delta + 2][0] != disable)
						{
							schedule[sch].m_Season[sea].m_Special_Day.m_Date[i] = new DateTime(Byte_To_Int(value[delta + 2]), Byte_To_Int(value[delta + 3]), Byte_To_Int(value[delta + 4]));
							schedule[sch].m_Season[sea].m_Special_Day.m_bDate_modified[i] = true;
						}
						else
						{
							schedule[sch].m_Season[sea].m_Special_Day.m_Date[i] = new DateTime();
							schedule[sch].m_Season[sea].m_Special_Day.m_bDate_modified[i] = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads five lines, one per period setting. The 120 fields on a line map to period count /
		/// 8 and to field count % 8; for example, field 19 is period 2, field 3, the to hour.
		/// </summary>
		private void Read_Season_Day_Period_Setting(int sch, int sea)
		{
			const byte enable = (byte)'1';
			bool Used = false;

			for (int PS_index = 0; PS_index < 5; PS_index++)
			{
				// Read period setting
				byte[] read = ReadLine_Byte(b_buf, pos_to_read);
				byte[][] value = Parse_Byte_Arr(read, ',');
				for (int count = 0; count < 120; count++)
				{
					int period_index = count / 8;
					int setting_num = count % 8;

					switch (setting_num)
					{
						// Used collects every enable flag on the line, so m_bUsed is true when any
						// of the 15 periods is enabled. Used is reset for each line.
						case (0): Used |= schedule[sch].m_Season[sea].m_PS[PS_index].m_bCheck_Period[period_index] = value[count][0] == enable; break;
						case (1): schedule[sch].m_Season[sea].m_PS[PS_index].m_iHour_From[period_index] = Byte_To_Int(value[count]); break;
						case (2): schedule[sch].m_Season[sea].m_PS[PS_index].m_iMinute_From[period_index] = Byte_To_Int(value[count]); break;
						case (3): schedule[sch].m_Season[sea].m_PS[PS_index].m_iHour_To[period_index] = Byte_To_Int(value[count]); break;
						case (4): schedule[sch].m_Season[sea].m_PS[PS_index].m_iMinute_To[period_index] = Byte_To_Int(value[count]); break;
						case (5): schedule[sch].m_Season[sea].m_PS[PS_index].m_bBoolean[period_index] = (value[count][0] == enable); break;
						case (6): schedule[sch].m_Season[sea].m_PS[PS_index].m_iInteger[period_index] = Byte_To_Int(value[count]); break;
						case (7): schedule[sch].m_Season[sea].m_PS[PS_index].m_dReal[period_index] = Convert.ToDouble(Byte_To_Str(value[count]), CultureInfo.InvariantCulture); break;
						default: break;
					}
				}
				schedule[sch].m_Season[sea].m_PS[PS_index].m_bUsed = Used;
				Used = false;
			}
		}

		private void Read_FileToBuffer()
		{
			// Reads at most b_buf.Length bytes; the rest of the buffer keeps its contents. An
			// exception from opening the file is not caught here.
			FileStream read_stream = new FileStream(openFileDialog1.FileName, FileMode.Open);
			read_stream.Read(b_buf, 0, b_buf.Length);
			read_stream.Close();
		}

		/// <summary>
		/// Treats a first character that is not a digit as a sign and negates the result; "-42"
		/// gives -42.
		/// </summary>
		private int Str_To_Int(string text)
		{
			int value = 0;
			int start = 0;
			bool IsNegative = !char.IsDigit(text, 0);
			if (IsNegative) start = 1;

			for (int i = start; i < text.Length; i++)
			{
				value *= 10;
				value += text[i] - '0';
			}

			return IsNegative ? value * -1 : value;
		}

		/// <summary>
		/// The same parse as Str_To_Int on raw bytes: "-12" gives -12. An empty field throws on
		/// text[0], which the callers' catch blocks in Read_Total turn into a format error.
		/// </summary>
		private int Byte_To_Int(byte[] text)
		{
			const byte dif = (byte)'0';
			int value = 0;
			bool IsNegative = !char.IsDigit((char)text[0]);
			int start = IsNegative ? 1 : 0;

			for (int i = start; i < text.Length; i++)
			{
				value *= 10;
				value += text[i] - dif;
			}

			return IsNegative ? value * -1 : value;
		}

		private string Byte_To_Str(byte[] text)
		{
			char[] str = new char[text.Length];
			for (int i = 0; i < text.Length; i++)
				str[i] = (char)text[i];
			return new string(str);
		}

		/// <summary>
		/// Splits one line on the separator. For "1,23": num = 2, the first field gets length 1 and
		/// the second length 3 - 1 = 2. A trailing separator gives an empty last field. A line with
		/// no separator throws MyException, because every caller expects several fields.
		/// </summary>
		private byte[][] Parse_Byte_Arr(byte[] source, char parse_symbol)
		{
			int num = 1;
			byte symbol = (byte)parse_symbol;
			for (int i = 0; i < source.Length; i++)
				if (source[i] == symbol) num++;
			if (num == 1) throw MyException;

			int[] length = new int[num];
			byte[][] arr = new byte[num][];

			// Generate byte[][]
			for (int i = 0, j = 0, k = 0; i < source.Length; i++)
			{
				if (source[i] == symbol)
				{
					if (j != 0) length[k++] = i - j - 1;
					else length[k++] = i - j;
					j = i;
				}
				else if (i == source.Length - 1) length[k] = i - j;
			}
			for (int i = 0; i < num; i++)
				arr[i] = new byte[length[i]];

			// Push value to byte[][]
			for (int j = 0, k = 0; k < num; k++)
			{
				for (int l = 0; true; l++)
				{
					// Break
					if (source[j] == symbol)
					{
						j++;
						break;
					}
					arr[k][l] = source[j];
					if (j == source.Length - 1) break;
					j++;
				}
			}
			return arr;
		}

		/// <summary>
		/// Returns the bytes from start_pos up to, but not including, the next '\r', and moves
		/// pos_to_read two bytes past it to skip "\r\n". With no '\r' before the buffer end it
		/// throws MyException.
		/// </summary>
		private byte[] ReadLine_Byte(byte[] source, int start_pos)
		{
			byte[] read = null;
			byte symbol = (byte)'\r';
			int i;
			for (i = start_pos; i < source.Length; i++)
			{
				if (source[i] == symbol)
				{
					pos_to_read = i + 2; // Skip \r and \n
					read = new byte[i - start_pos];
					break;
				}
			}
			if (read == null) throw MyException;

			// ReadLine
			i = start_pos;
			for (int j = 0; j < read.Length; j++)
			{
				read[j] = source[i];
				i++;
			}
			return read;
		}

		/// <summary>
		/// Shows the message, resets every target to defaults with its name kept, and puts Title
		/// back from the text box, because the failed parse may already have replaced Title with
		/// the file's first line.
		/// </summary>
		private void Read_File_Exception_Routine()
		{
			MessageBox.Show("File format error");
			Clear_ByteBuffer();
			for (int i = 0; i < 10; i++)
				schedule[i] = new Target(schedule[i].name);

			Title = Text_Title.Text;
			Refresh_Target_State();
		}

		// --Custom function--
		private void Read_IPandPwd()
		{
			// Layout read back: byte 0 is 't' or 'f' and byte 1 is 0. Bytes 2 to 5 hold a line
			// break in stored form. From offset 6, each IP character is stored as the character
			// plus its file offset mod 128 and followed by a zero byte. A stored line break ends
			// the IP, and the password fills the rest. A missing or locked file leaves the fields
			// unchanged.
			FileStream fs;
			string path = Application.StartupPath + "\\Schedule_info.bin";

			try
			{
				fs = new FileStream(path, FileMode.Open);
			}
			catch (FileNotFoundException)
			{
				return;
			}
			catch (IOException)
			{
				return;
			}

			byte[] Encode = new byte[new FileInfo(path).Length];
			byte[] CodeIP = null;
			byte[] CodePwd = null;
			fs.Read(Encode, 0, Encode.Length);
			fs.Close();

			// With 'f', RememberPassword is cleared and the stored address and password are not
			// loaded.
			if (Encode[0] == 't') RememberPassword = true;
			else if (Encode[0] == 'f') { RememberPassword = false; return; }

			int i;
			// The first nonzero byte whose offset-adjusted value is 13 (carriage return) marks the
			// end of the IP, which fixes CodeIP's length.
			for (i = 6; i < Encode.Length; i++)
			{
				if (Encode[i] != 0 && (byte)(Encode[i] - i % 128) == 13)
				{
					CodeIP = new byte[i - 6];
					break;
				}
			}

			int index_ed = 0;
			for (i = 6; i < Encode.Length; i++)
			{
				if (Encode[i] == 0) CodeIP[i - 6] = 0;
				else
				{
					if ((byte)(Encode[i] - i % 128) == 13)
					{
						// Skip the line break after the IP
						index_ed = i + 4;
						break;
					}
					CodeIP[i - 6] = (byte)(Encode[i] - i % 128);
				}
			}

			// The password runs from index_ed to the last byte of the file.
			for (i = index_ed; i < Encode.Length; i++)
			{
				if (i == Encode.Length - 1)
				{
					CodePwd = new byte[i - index_ed + 1];
					break;
				}
			}

			for (i = index_ed; i < Encode.Length; i++)
				CodePwd[i - index_ed] = (Encode[i] == 0 ? (byte)(0) : (byte)(Encode[i] - i % 128));

			// Skip '\0'
			byte[] Real_IP = new byte[CodeIP.Length / 2];
			// Characters sit at even offsets with zero bytes between them, so only every other
			// byte is kept.
			for (i = 0; i < Real_IP.Length; i++)
				Real_IP[i] = CodeIP[i * 2];
			byte[] Real_Pwd = new byte[CodePwd.Length / 2];
			for (int j = 0; j < Real_Pwd.Length; j++)
				Real_Pwd[j] = CodePwd[j * 2];

			// Generate string
			PAC_info.Last_IP = System.Text.Encoding.Default.GetString(Real_IP, 0, Real_IP.Length);
			// The results go to PAC_info's static fields, where the connection dialog can offer
			// them.
			PAC_info.Last_Pwd = System.Text.Encoding.Default.GetString(Real_Pwd, 0, Real_Pwd.Length);
		}

		#endregion

		#region Err Detect
		/// <summary>
		/// Season date errors across all targets are found first and returned at once, so overlap
		/// checks never run on reversed ranges. After that, enable, overlap, date and period checks
		/// run only for levels whose parents are enabled; period times are checked for every
		/// season. Every check sets flags on the model that Generate_Err_Msg reads.
		/// </summary>
		private bool Error_Detect()
		{
			bool HaveErr = false;

			// Period setting
			for (int sch = 0; sch < 10; sch++)
				for (int sea = 1; sea < 5; sea++)
					HaveErr |= Error_Season_Period(sch, sea);
			// With any date error, only those flags are set when Show_Err_Msg runs.
			if (HaveErr) return HaveErr;

			for (int sch = 0; sch < 10; sch++)
			{
				if (schedule[sch].m_bTotalEnable)
				{
					HaveErr |= Error_Target_Null_Enable(sch);
					HaveErr |= Error_Season_To_Season(sch);
				}
				for (int sea = 0; sea < 5; sea++)
				{
					if (schedule[sch].m_bTotalEnable && schedule[sch].m_Season[sea].m_bTotalEnable)
					{
						HaveErr |= Error_Day_To_Day(sch, sea);
						HaveErr |= Error_Season_Null_Enable(sch, sea);
					}

					HaveErr |= Error_Day_Period(sch, sea);
					for (int day = 0; day < 3; day++)
					{
						if (schedule[sch].m_Season[sea].m_Day[day].m_bTotalEnable && schedule[sch].m_Season[sea].m_bTotalEnable && schedule[sch].m_bTotalEnable)
						{
							HaveErr |= Error_Day_Null_Enable(sch, sea, day);
							HaveErr |= Error_Use_Null_Schedule(sch, sea, day);
						}
					}
					if (schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable && schedule[sch].m_Season[sea].m_bTotalEnable && schedule[sch].m_bTotalEnable)
					{
						HaveErr |= Error_Day_Null_Enable(sch, sea, 3);
						HaveErr |= Error_Use_Null_Schedule(sch, sea, 3);
					}
				}
			}

			return HaveErr;
		}

		/// <summary>
		/// Checks one season's day types against each other and its special dates against the
		/// season. A pair of day types sharing a weekday is flagged once, on the lower-numbered one.
		/// </summary>
		private bool Error_Day_To_Day(int sch, int sea)
		{
			// Only the lower index i of an overlapping pair gets the flag and message, so each
			// overlap is reported once.
			bool HaveErr = false;
			Season season = schedule[sch].m_Season[sea];
			for (int i = 0; i < 3; i++)
			{
				for (int j = i + 1; j < 3; j++)
				{
					// A pair is compared only when both day types are enabled.
					if (!season.m_Day[i].m_bTotalEnable || !season.m_Day[j].m_bTotalEnable) continue;
					string shared = "";
					for (int d = 0; d < 7; d++)
						if (season.m_Day[i].m_bCheck_Day[d] && season.m_Day[j].m_bCheck_Day[d])
							shared += (shared.Length == 0 ? "" : ", ") + Day_String((day7)d);
					if (shared.Length == 0) continue;
					// The message lists every shared weekday, for example "[Normal day] overlaps
					// [Holiday 1] on [Sunday, Saturday]."
					HaveErr = season.m_Day[i].m_bOverlapWith[j] = true;
					season.m_Day[i].ErrMsg[j] = "[" + Target.m_Day_name[i] + "] overlaps [" + Target.m_Day_name[j] + "] on [" + shared + "].";
				}
			}

			Special_Day sd = season.m_Special_Day;
			if (!sd.m_bTotalEnable) return HaveErr;
			for (int i = 0; i < MaxDateNum; i++)
			{
				if (!sd.m_bDate_modified[i]) continue;
				// Season 0 has no range. An every-year season compares month and day only, and one
				// whose To comes before its From runs across the year end.
				if (sea != 0)
				{
					// For a season from 1 November to 28 February (every year, so To is before
					// From), 10 December is not before From but is after To, and before && after
					// is false, so it is in range. 1 June is both, so it is out of range.
					bool before = Date_Smaller(sd.m_Date[i], season.m_Date_From, !season.m_bEveryYear);
					bool after = Date_Smaller(season.m_Date_To, sd.m_Date[i], !season.m_bEveryYear);
					if (season.m_bEveryYear && Date_Smaller(season.m_Date_To, season.m_Date_From, false))
						sd.m_bDate_Out_Of_Range[i] = before && after;
					else
						sd.m_bDate_Out_Of_Range[i] = before || after;
					// Generate_Err_Msg reports an out-of-range date only when it is checked.
					HaveErr |= sd.m_bDate_Out_Of_Range[i] && sd.m_bCheck_Date[i];
				}

				// A date already in a group starts none; the first of a group numbers the rest.
				if (sd.m_iRepeat_Num[i] != 0) continue;
				// If slots 2, 5 and 9 share a date, slot 2 starts group 1 and numbers slots 5 and
				// 9. When the outer loop reaches slot 5, its nonzero number skips it.
				for (int k = i + 1; k < MaxDateNum; k++)
				{
					if (sd.m_bDate_modified[k] && Date_Eq(sd.m_Date[i], sd.m_Date[k], !season.m_bEveryYear))
					{
						if (sd.m_iRepeat_Num[i] == 0) sd.m_iRepeat_Num[i] = ++sd.m_iRepeat_Kind;
						sd.m_iRepeat_Num[k] = sd.m_iRepeat_Num[i];
					}
				}
			}
			// Any group at all counts as an error, so repeated dates block saving.
			sd.m_bDate_Repeat = sd.m_iRepeat_Kind > 0;
			return HaveErr || sd.m_bDate_Repeat;
		}

		/// <summary>
		/// Compares each enabled pair among seasons 1 to 4 and sets both flags of the pair the same
		/// way. The branches separate fixed-year pairs, every-year pairs and mixed pairs, because
		/// every-year ranges compare by month and day only and may run across the year end.
		/// </summary>
		private bool Error_Season_To_Season(int sch)
		{
			bool HaveErr = false;
			for (int i = 1; i < 4; i++)
			{
				if (schedule[sch].m_Season[i].m_bTotalEnable)
				{
					for (int j = i + 1; j < 5; j++)
					{
						if (schedule[sch].m_Season[j].m_bTotalEnable)
						{
							// The overlap arrays have four entries for seasons 1 to 4, so season n
							// uses index n - 1.
							int index_i = i - 1, index_j = j - 1;
							if (!schedule[sch].m_Season[i].m_bEveryYear && !schedule[sch].m_Season[j].m_bEveryYear)
							{
								// For fixed ranges, when i starts first, the two are apart only if
								// i ends strictly before j starts. Equal start dates always count
								// as overlapping.
								if (Date_Smaller(schedule[sch].m_Season[i].m_Date_From, schedule[sch].m_Season[j].m_Date_From, true))
								{
									if (Date_Smaller(schedule[sch].m_Season[i].m_Date_To, schedule[sch].m_Season[j].m_Date_From, true))
									{
										schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = false;
									}
									else
									{
										HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
									}
								}
								else if (schedule[sch].m_Season[i].m_Date_From != schedule[sch].m_Season[j].m_Date_From)
								{
									if (!Date_Smaller(schedule[sch].m_Season[i].m_Date_From, schedule[sch].m_Season[j].m_Date_To, true))
									{
										if (schedule[sch].m_Season[i].m_Date_From != schedule[sch].m_Season[j].m_Date_To)
										{
											schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = false;
										}
										else
										{
											HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
										}
									}
									else
									{
										HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
									}
								}
								else
								{
									HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
								}
							}
							else if (schedule[sch].m_Season[i].m_bEveryYear && schedule[sch].m_Season[j].m_bEveryYear)
							{
								// Two every-year ranges that both run across the year end both
								// contain the year end, so they always overlap.
								if (Date_Smaller(schedule[sch].m_Season[i].m_Date_To, schedule[sch].m_Season[i].m_Date_From, false)
									&& Date_Smaller(schedule[sch].m_Season[j].m_Date_To, schedule[sch].m_Season[j].m_Date_From, false))
								{
									HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
								}
								else if (!Date_Smaller(schedule[sch].m_Season[i].m_Date_To, schedule[sch].m_Season[i].m_Date_From, false)
										&& !Date_Smaller(schedule[sch].m_Season[j].m_Date_To, schedule[sch].m_Season[j].m_Date_From, false))
								{
									// Neither range wraps. When i starts first, they are apart
									// only if i ends before j starts.
									if (Date_Smaller(schedule[sch].m_Season[i].m_Date_From, schedule[sch].m_Season[j].m_Date_From, false))
									{
										if (Date_Smaller(schedule[sch].m_Season[i].m_Date_To, schedule[sch].m_Season[j].m_Date_From, false))
										{
											schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = false;
										}
										else
										{
											HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
										}
									}
									else if (Date_Eq(schedule[sch].m_Season[i].m_Date_From, schedule[sch].m_Season[j].m_Date_From, false))
									{
										if (!Date_Smaller(schedule[sch].m_Season[i].m_Date_From, schedule[sch].m_Season[j].m_Date_To, false))
										{
											if (Date_Eq(schedule[sch].m_Season[i].m_Date_From, schedule[sch].m_Season[j].m_Date_To, false))
											{
												schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = false;
											}
											else
											{
												HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
											}
										}
										else
										{
											HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
										}
									}
									else
									{
										HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
									}
								}
								else
								{
									// One range wraps. The two are apart only when the other range
									// fits in the gap. For a wrap from 1 November to 28 February
									// and another range from 1 March to 31 October, 31 October is
									// before 1 November and 28 February is before 1 March, so
									// there is no overlap.
									DateTime Wrap_From, Wrap_To, Other_From, Other_To;

									if (Date_Smaller(schedule[sch].m_Season[i].m_Date_To, schedule[sch].m_Season[i].m_Date_From, false))
									{
										Wrap_From = schedule[sch].m_Season[i].m_Date_From;
										Wrap_To = schedule[sch].m_Season[i].m_Date_To;
										Other_From = schedule[sch].m_Season[j].m_Date_From;
										Other_To = schedule[sch].m_Season[j].m_Date_To;
									}
									else
									{
										Wrap_From = schedule[sch].m_Season[j].m_Date_From;
										Wrap_To = schedule[sch].m_Season[j].m_Date_To;
										Other_From = schedule[sch].m_Season[i].m_Date_From;
										Other_To = schedule[sch].m_Season[i].m_Date_To;
									}

									if (Date_Smaller(Other_To, Wrap_From, false) && Date_Smaller(Wrap_To, Other_From, false))
									{
										schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = false;
									}
									else
									{
										HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
									}
								}
							}
							else // one season every year, the other not
							{
								// Mixed pair: one every-year range and one fixed range. The
								// every-year dates are compared by month and day, or rebuilt in
								// each year the fixed range covers.
								DateTime Every_From, Every_To, Fixed_From, Fixed_To;

								if (schedule[sch].m_Season[i].m_bEveryYear)
								{
									Every_From = schedule[sch].m_Season[i].m_Date_From;
									Every_To = schedule[sch].m_Season[i].m_Date_To;
									Fixed_From = schedule[sch].m_Season[j].m_Date_From;
									Fixed_To = schedule[sch].m_Season[j].m_Date_To;
								}
								else
								{
									Every_From = schedule[sch].m_Season[j].m_Date_From;
									Every_To = schedule[sch].m_Season[j].m_Date_To;
									Fixed_From = schedule[sch].m_Season[i].m_Date_From;
									Fixed_To = schedule[sch].m_Season[i].m_Date_To;
								}

								if (Date_Smaller(Every_To, Every_From, false)) // disp
								{
									// A fixed range crossing a year end always meets a wrapping
									// every-year range, which also contains the year end.
									if (Fixed_To.Year > Fixed_From.Year) // for new year
									{
										HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
									}
									else
									{
										if (Date_Smaller(Fixed_To, Every_From, false) && Date_Smaller(Every_To, Fixed_From, false))
										{
											schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = false;
										}
										else
										{
											HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
										}
									}
								}
								else if (Fixed_To.Year > Fixed_From.Year) // for new year
								{
									// A fixed range that crosses a year end and whose To is not
									// before its From by month and day spans at least a full year,
									// so it meets every every-year range.
									if (!Date_Smaller(Fixed_To, Fixed_From, false))
									{
										HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
									}
									else
									{
										// Builds the every-year range inside each year from
										// Fixed_From.Year to Fixed_To.Year. Calc becomes true at
										// the first year where that range intersects the fixed
										// one.
										bool Calc = false;
										DateTime ThisYear_From, ThisYear_To;
										for (int k = Fixed_From.Year; k <= Fixed_To.Year; k++)
										{
											ThisYear_From = new DateTime(k, Every_From.Month, Every_From.Day);
											ThisYear_To = new DateTime(k, Every_To.Month, Every_To.Day);

											if (Date_Smaller(ThisYear_From, Fixed_From, true)) // disp
											{
												if (Date_Smaller(ThisYear_To, Fixed_From, true)) continue;
												else
												{
													Calc = true;
													break;
												}
											}
											else
											{
												if (ThisYear_From != Fixed_From) // disp
												{
													if (Date_Smaller(Fixed_To, ThisYear_From, true)) continue;
													else
													{
														Calc = true;
														break;
													}
												}
												else
												{
													Calc = true;
													break;
												}
											}
										}
										HaveErr |= schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = Calc;
									}
								}
								else if (!Date_Smaller(Every_To, Fixed_From, false) && !Date_Smaller(Fixed_To, Every_From, false)) // disp
								{
									// Neither range crosses a year end, so they overlap when each
									// one's To is not before the other's From.
									HaveErr = schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = true;
								}
								else
								{
									schedule[sch].m_Season[i].m_bOverlapWith[index_j] = schedule[sch].m_Season[j].m_bOverlapWith[index_i] = false;
								}
							}
						}
					}
				}
			}
			return HaveErr;
		}

		/// <summary>
		/// Only fixed-year seasons are checked. Errper is set when From is not strictly before To.
		/// m_bErrYear is set for an enabled season with either year below 2013 and is left
		/// unchanged for a disabled one.
		/// </summary>
		private bool Error_Season_Period(int sch, int sea)
		{
			if (!schedule[sch].m_Season[sea].m_bEveryYear)
			{
				schedule[sch].m_Season[sea].Errper = !Date_Smaller(schedule[sch].m_Season[sea].m_Date_From, schedule[sch].m_Season[sea].m_Date_To, true); // If from greater than to is true
				if (schedule[sch].m_Season[sea].m_bTotalEnable) schedule[sch].m_Season[sea].m_bErrYear = (schedule[sch].m_Season[sea].m_Date_From.Year < 2013 || schedule[sch].m_Season[sea].m_Date_To.Year < 2013);
				return schedule[sch].m_Season[sea].Errper || schedule[sch].m_Season[sea].m_bErrYear;
			}
			return false;
		}

		/// <summary>
		/// Converts each enabled period to minutes from midnight and flags it when the start is not
		/// before the end. 8:30 to 8:30 gives 510 &gt;= 510 and is flagged.
		/// </summary>
		private bool Error_Day_Period(int sch, int sea)
		{
			bool HaveErr = false;
			for (int p = 0; p < 5; p++)
			{
				for (int k = 0; k < PSNUM; k++)
				{
					if (schedule[sch].m_Season[sea].m_PS[p].m_bCheck_Period[k])
					{
						int from = schedule[sch].m_Season[sea].m_PS[p].m_iHour_From[k] * 60 + schedule[sch].m_Season[sea].m_PS[p].m_iMinute_From[k];
						int to = schedule[sch].m_Season[sea].m_PS[p].m_iHour_To[k] * 60 + schedule[sch].m_Season[sea].m_PS[p].m_iMinute_To[k];
						if (from >= to)
						{
							HaveErr = true;
							schedule[sch].m_Season[sea].m_PS[p].m_bErrPer[k] = true;
						}
						else
							schedule[sch].m_Season[sea].m_PS[p].m_bErrPer[k] = false;
					}

				}
			}
			return HaveErr;
		}

		/// <summary>
		/// HaveErr stays true while seasons are disabled and turns false at the first enabled one,
		/// so the result is true only when none of the five is enabled.
		/// </summary>
		private bool Error_Target_Null_Enable(int sch)
		{
			bool HaveErr = true;
			for (int i = 0; i < 5; i++)
				if (!(HaveErr &= !schedule[sch].m_Season[i].m_bTotalEnable))
					break;
			return schedule[sch].m_bErr_Null_Enable = HaveErr;
		}

		/// <summary>
		/// True only when none of the three day types and not the special day is enabled.
		/// </summary>
		private bool Error_Season_Null_Enable(int sch, int sea)
		{
			bool HaveErr = true;
			for (int i = 0; i < 4; i++)
			{
				if (i != 3)
				{
					if (HaveErr &= !schedule[sch].m_Season[sea].m_Day[i].m_bTotalEnable) continue;
					else break;
				}
				else
				{
					if (!(HaveErr &= !schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable)) break;
				}
			}
			return schedule[sch].m_Season[sea].m_bErr_Null_Enable = HaveErr;
		}

		/// <summary>
		/// For day types 0 to 2, true when none of the seven weekdays is checked. For the special
		/// day, true when no slot before the first unused one is checked.
		/// </summary>
		private bool Error_Day_Null_Enable(int sch, int sea, int day)
		{
			bool HaveErr = true;
			if (day != 3) // Normal
			{
				for (int i = 0; i < 7; i++)
					if (!(HaveErr &= !schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[i]))
						break;
				return schedule[sch].m_Season[sea].m_Day[day].m_bErr_Null_Enable = HaveErr;
			}

			// Special day
			for (int i = 0; i < MaxDateNum; i++)
			{
				// Slots are assumed to be filled from index 0, so the first unmodified slot ends
				// the scan.
				if (schedule[sch].m_Season[sea].m_Special_Day.m_bDate_modified[i] == false) break;
				if (!(HaveErr &= !schedule[sch].m_Season[sea].m_Special_Day.m_bCheck_Date[i]))
					break;
			}
			return schedule[sch].m_Season[sea].m_Special_Day.m_bErr_Null_Enable = HaveErr;
		}

		/// <summary>
		/// Flags a day whose applied period setting has no enabled period. For the special day,
		/// each checked slot up to the first unused one is tested and keeps its own flag.
		/// </summary>
		private bool Error_Use_Null_Schedule(int sch, int sea, int day)
		{
			bool HaveErr = false;
			if (day != 3)
			{
				return schedule[sch].m_Season[sea].m_Day[day].m_bErr_Use_Null_Schedule =
					HaveErr |= !schedule[sch].m_Season[sea].m_PS[schedule[sch].m_Season[sea].m_Day[day].m_iPS].m_bUsed;
			}

			for (int i = 0; i < MaxDateNum; i++)
			{
				if (schedule[sch].m_Season[sea].m_Special_Day.m_bDate_modified[i] == false) break;
				if (schedule[sch].m_Season[sea].m_Special_Day.m_bCheck_Date[i])
					HaveErr |= schedule[sch].m_Season[sea].m_Special_Day.m_bErr_Use_Null_Schedule[i] =
						!schedule[sch].m_Season[sea].m_PS[schedule[sch].m_Season[sea].m_Special_Day.m_iPS[i]].m_bUsed;
			}
			return HaveErr;
		}

		#endregion

		#region Date Compare Helper method
		/// <summary>
		/// Strict less-than. With CompareWithYear false, only month and day count, so 5 March is
		/// not smaller than 5 March of any year, while 4 March is smaller than 5 March whatever the
		/// years.
		/// </summary>
		public static bool Date_Smaller(DateTime from, DateTime to, bool CompareWithYear)
		{
			if (CompareWithYear)
			{
				if (from.Year > to.Year) return false;
				else if (from.Year == to.Year)
				{
					if (from.Month > to.Month) return false;
					else if (from.Month == to.Month && from.Day >= to.Day) return false;
				}
			}
			else
			{
				if (from.Month > to.Month) return false;
				else if (from.Month == to.Month && from.Day >= to.Day) return false;
			}
			return true;
		}

		/// <summary>
		/// With years, compares the full DateTime values, time of day included; without them, only
		/// month and day.
		/// </summary>
		private bool Date_Eq(DateTime a, DateTime b, bool CompareWithYear)
		{
			if (CompareWithYear) return a == b;
			return (a.Month == b.Month) && (a.Day == b.Day);
		}

		#endregion

		#region Error handle

		/// <summary>
		/// Builds the lines, replaces any open error window with a new one, then clears the lines
		/// and all error flags, so the next Error_Detect starts clean.
		/// </summary>
		private void Show_Err_Msg()
		{
			Generate_Err_Msg();
			if (error_form != null && error_form.IsHandleCreated) error_form.Close();
			error_form = new Error_List(Err_Msg_Temp);
			error_form.Show();
			Err_Msg_Temp.Clear();
			Restore_Err_Arg();
		}

		/// <summary>
		/// For each target with errors: a "name:" heading, then for each season with errors a
		/// "season:" heading, its messages and a blank entry. A target block gets a double blank at
		/// its end. Trailing blanks at the end of the whole list are removed.
		/// </summary>
		private void Generate_Err_Msg()
		{
			string str;
			// Target arg error
			for (int sch = 0; sch < 10; sch++)
			{
				// Schedule add
				bool FirstErr = true;
				if (schedule[sch].m_bTotalEnable && schedule[sch].m_bErr_Null_Enable)
				{
					Create_Schedule_Err_Msg(ref FirstErr, sch);
					str = "[" + schedule[sch].name + "] is enabled, but none of those 5 seasons is enabled.";
					Err_Msg_Temp.Add(str);
				}
				for (int sea = 0; sea < 5; sea++)
				{
					// season add
					bool First_Err_Season = true;

					//if data enable is false don't see;
					//Season is enable, but there isn't enable day
					if (schedule[sch].m_bTotalEnable && schedule[sch].m_Season[sea].m_bTotalEnable && schedule[sch].m_Season[sea].m_bErr_Null_Enable)
					{
						Create_Schedule_Err_Msg(ref FirstErr, sch);
						Create_Season_Err_Msg(ref First_Err_Season, sea);

						str = "[" + Target.m_Season_name[sea] + "] is enabled, but none of those 4 days is enabled.";
						Err_Msg_Temp.Add(str);
					}

					// Season From/To Error
					if (sea != 0)
					{
						if (schedule[sch].m_Season[sea].Errper)
						{
							Create_Schedule_Err_Msg(ref FirstErr, sch);
							Create_Season_Err_Msg(ref First_Err_Season, sea);
							str = "[" + Target.m_Season_name[sea] + "] season period error. [Date from] must be less than [Date to].";
							Err_Msg_Temp.Add(str);
						}
						if (schedule[sch].m_Season[sea].m_bErrYear)
						{
							Create_Schedule_Err_Msg(ref FirstErr, sch);
							Create_Season_Err_Msg(ref First_Err_Season, sea);
							str = "[" + Target.m_Season_name[sea] + "] year of [Date from] and [Date to] must be larger than or equal to 2013.";
							Err_Msg_Temp.Add(str);
						}

						// Overlap (i+1)
						if (schedule[sch].m_bTotalEnable && schedule[sch].m_Season[sea].m_bTotalEnable)
						{
							// j indexes seasons 1 to 4 as j + 1. A message appears only while the
							// other season is still enabled, and both seasons of a pair report it.
							for (int j = 0; j < 4; j++)
							{
								if (schedule[sch].m_Season[sea].m_bOverlapWith[j] && schedule[sch].m_Season[j + 1].m_bTotalEnable)
								{
									Create_Schedule_Err_Msg(ref FirstErr, sch);
									Create_Season_Err_Msg(ref First_Err_Season, sea);
									str = "[" + Target.m_Season_name[sea] + "] ";
									str += "overlaps the period of [" + Target.m_Season_name[j + 1] + "].";
									Err_Msg_Temp.Add(str);
								}
							}
						}
					}

					// Day arg error
					if (schedule[sch].m_bTotalEnable && schedule[sch].m_Season[sea].m_bTotalEnable)
					{
						for (int day = 0; day < 4; day++)
						{
							if (day != 3)
							{
								if (schedule[sch].m_Season[sea].m_Day[day].m_bTotalEnable)
								{
									// NO day checked
									if (schedule[sch].m_Season[sea].m_Day[day].m_bErr_Null_Enable)
									{
										Create_Schedule_Err_Msg(ref FirstErr, sch);
										Create_Season_Err_Msg(ref First_Err_Season, sea);
										str = "[" + Target.m_Day_name[day] + "] is enabled, but none of week days is enabled.";
										Err_Msg_Temp.Add(str);
									}
									// Using null schedule
									if (schedule[sch].m_Season[sea].m_Day[day].m_bErr_Use_Null_Schedule)
									{
										Create_Schedule_Err_Msg(ref FirstErr, sch);
										Create_Season_Err_Msg(ref First_Err_Season, sea);
										str = "[" + Target.m_Day_name[day] + "] is applying [" + Target.m_PeriodSetting_name[schedule[sch].m_Season[sea].m_Day[day].m_iPS] + "] which doesn't enable any period.";
										Err_Msg_Temp.Add(str);
									}
									// Check overlap
									for (int i = 0; i < 3; i++)
									{
										if (schedule[sch].m_Season[sea].m_Day[day].m_bOverlapWith[i] && schedule[sch].m_Season[sea].m_Day[i].m_bTotalEnable)
										{
											Create_Schedule_Err_Msg(ref FirstErr, sch);
											Create_Season_Err_Msg(ref First_Err_Season, sea);
											Err_Msg_Temp.Add(schedule[sch].m_Season[sea].m_Day[day].ErrMsg[i]);
										}
									}
								}
							}
							else if (schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable)
							{
								// NO day checked
								if (schedule[sch].m_Season[sea].m_Special_Day.m_bErr_Null_Enable)
								{
									Create_Schedule_Err_Msg(ref FirstErr, sch);
									Create_Season_Err_Msg(ref First_Err_Season, sea);
									str = "[" + Target.m_Day_name[3] + "] is enabled, but none of its dates is enabled.";
									Err_Msg_Temp.Add(str);
								}

								// Using null schedule && out of range
								for (int i = 0; i < MaxDateNum; i++)
								{
									if (schedule[sch].m_Season[sea].m_Special_Day.m_bErr_Use_Null_Schedule[i])
									{
										Create_Schedule_Err_Msg(ref FirstErr, sch);
										Create_Season_Err_Msg(ref First_Err_Season, sea);
										str = "[" + Target.m_Day_name[3] + "] date is applying [" + Target.m_PeriodSetting_name[schedule[sch].m_Season[sea].m_Special_Day.m_iPS[i]] + "] which doesn't enable any period.";
										Err_Msg_Temp.Add(str);
									}
									if (schedule[sch].m_Season[sea].m_Special_Day.m_bCheck_Date[i] && schedule[sch].m_Season[sea].m_Special_Day.m_bDate_Out_Of_Range[i])
									{
										Create_Schedule_Err_Msg(ref FirstErr, sch);
										Create_Season_Err_Msg(ref First_Err_Season, sea);
										str = "[" + Target.m_Day_name[day] + "] date " + Convert.ToString(i + 1) + " ";
										str += "is outside the range of season.";
										Err_Msg_Temp.Add(str);
									}
								}

								// Check repeat
								if (schedule[sch].m_Season[sea].m_Special_Day.m_bDate_Repeat)
								{
									// Alloc Space
									int rep = schedule[sch].m_Season[sea].m_Special_Day.m_iRepeat_Kind;
									// One array per repeat group, holding the slot indexes of that
									// group in ascending order.
									int[][] sameday = new int[rep][];
									for (int i = 1; i < rep + 1; i++)
									{
										int count = 0;
										Create_Schedule_Err_Msg(ref FirstErr, sch);
										Create_Season_Err_Msg(ref First_Err_Season, sea);
										for (int k = 0; k < MaxDateNum; k++)
											if (i == schedule[sch].m_Season[sea].m_Special_Day.m_iRepeat_Num[k]) count++;

										// Error
										sameday[i - 1] = new int[count];
										int index = 0;
										for (int k = 0; k < MaxDateNum; k++)
										{
											if (i == schedule[sch].m_Season[sea].m_Special_Day.m_iRepeat_Num[k])
												sameday[i - 1][index++] = k;
										}
									}
									// Report Error from 0 ~ rep, remember to (pos + 1);
									for (int i = 0; i < sameday.Length; i++)
									{
										string ans = "[" + Target.m_Day_name[3] + "] : ";
										for (int j = 0; j < sameday[i].Length; j++)
										{
											if (j != sameday[i].Length - 1)
												ans += string.Format("[date {0}] and ", sameday[i][j] + 1);
											else
												ans += string.Format("[date {0}] use the same date ", sameday[i][j] + 1);
										}
										// All slots in a group share a date, so the first one's
										// date is shown, with a year unless the season repeats
										// every year.
										ans = ans + "[" + Date_Proc(schedule[sch].m_Season[sea].m_Special_Day.m_Date[sameday[i][0]], !schedule[sch].m_Season[sea].m_bEveryYear) + "].";
										Err_Msg_Temp.Add(ans);
									}
								}
							}
						}
					}
					// Period Setting error
					for (int k = 0; k < 5; k++)
					{
						for (int p = 0; p < PSNUM; p++)
						{
							if (schedule[sch].m_Season[sea].m_PS[k].m_bCheck_Period[p] && schedule[sch].m_Season[sea].m_PS[k].m_bErrPer[p])
							{
								Create_Schedule_Err_Msg(ref FirstErr, sch);
								Create_Season_Err_Msg(ref First_Err_Season, sea);
								str = "[" + Target.m_PeriodSetting_name[k] + "] time period " + Convert.ToString(p + 1) + " error.";
								Err_Msg_Temp.Add(str);
							}
						}
					}
					// A blank entry follows each season block that added at least one message.
					if (!First_Err_Season)
					{
						Err_Msg_Temp.Add(" ");
					}
					First_Err_Season = true;
				}

				// Delete space
				if (!FirstErr)
				{
					// Avoids stacking a third blank when the last season block already ended with
					// one.
					if ((string)Err_Msg_Temp[Err_Msg_Temp.Count - 1] != " ") Err_Msg_Temp.Add(" ");
					Err_Msg_Temp.Add(" ");
				}
				FirstErr = true;
			}

			// The loop stops before index 0, so the list is never emptied entirely.
			for (int i = Err_Msg_Temp.Count - 1; i > 0; i--)
			{
				if ((string)Err_Msg_Temp[i] == " ") Err_Msg_Temp.RemoveAt(i);
				else break;
			}
		}

		/// <summary>
		/// Adds the heading the first time it is called with st true and then clears st, so later
		/// errors in the same block add no second heading.
		/// </summary>
		private void Create_Schedule_Err_Msg(ref bool st, int sch)
		{
			if (st)
			{
				string str = schedule[sch].name + ":";
				Err_Msg_Temp.Add(str);
				st = false;
			}
		}

		private void Create_Season_Err_Msg(ref bool st, int sea)
		{
			if (st)
			{
				string str = Target.m_Season_name[sea] + ":";
				Err_Msg_Temp.Add(str);
				st = false;
			}
		}

		/// <summary>
		/// Clears every flag that the Error_* methods set, including the repeat groups and
		/// counters. Without this, Error_Day_To_Day would skip already numbered dates and keep
		/// counting kinds on the next run.
		/// </summary>
		private void Restore_Err_Arg()
		{
			// Reset all error flags once the messages have been shown.
			for (int i = 0; i < 10; i++)
			{
				schedule[i].m_bErr_Null_Enable = false;
				for (int j = 0; j < 5; j++)
				{
					// Season
					schedule[i].m_Season[j].Errper = false;
					schedule[i].m_Season[j].m_bErrYear = false;
					schedule[i].m_Season[j].m_bErr_Null_Enable = false;
					for (int k = 0; k < 4; k++) schedule[i].m_Season[j].m_bOverlapWith[k] = false;
					for (int k = 0; k < 3; k++)
					{
						// Day
						schedule[i].m_Season[j].m_Day[k].m_bOverlapWith[0] =
						schedule[i].m_Season[j].m_Day[k].m_bOverlapWith[1] =
						schedule[i].m_Season[j].m_Day[k].m_bOverlapWith[2] = false;
						schedule[i].m_Season[j].m_Day[k].m_bErr_Null_Enable = false;
						schedule[i].m_Season[j].m_Day[k].m_bErr_Use_Null_Schedule = false;
					}
					for (int k = 0; k < 5; k++)
						for (int l = 0; l < PSNUM; l++)
							// Period
							schedule[i].m_Season[j].m_PS[k].m_bErrPer[l] = false;
					// Special day
					schedule[i].m_Season[j].m_Special_Day.m_bDate_Repeat = false;
					schedule[i].m_Season[j].m_Special_Day.m_iRepeat_Kind = 0;
					schedule[i].m_Season[j].m_Special_Day.m_bErr_Null_Enable = false;
					for (int k = 0; k < MaxDateNum; k++)
					{
						schedule[i].m_Season[j].m_Special_Day.m_bDate_Out_Of_Range[k] = false;
						schedule[i].m_Season[j].m_Special_Day.m_iRepeat_Num[k] = 0;
						schedule[i].m_Season[j].m_Special_Day.m_bErr_Use_Null_Schedule[k] = false;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Writes the layout that Read_IPandPwd reads: the remember flag, a zero byte, then each
		/// line break and each address or password character stored as its value plus its own file
		/// offset mod 128, each followed by a zero byte. For stored values of n and m characters
		/// the buffer holds (n + m + 5) * 2 bytes: 6 header bytes, 2n + 4 for the address and its
		/// line break, and 2m for the password.
		/// </summary>
		private void Record_IPandPwd()
		{
			string path = System.Windows.Forms.Application.StartupPath;
			string encrypt = path + "\\Schedule_info.bin";

			// Encryt text
			byte[] encode_source = null, new_source = null, encode_pwd_source = null, new_source_pwd = null;
			byte[] out_text = null;
			if (PAC_info.Last_IP == null || PAC_info.Last_Pwd == null)
			{
				// Default
				new_source = System.Text.Encoding.Unicode.GetBytes("192.168.100.200");
				encode_source = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, new_source);
				new_source_pwd = System.Text.Encoding.Unicode.GetBytes("How are you?");
				encode_pwd_source = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, new_source_pwd);
				out_text = new byte[(new_source.Length + new_source_pwd.Length + 5) * 2];
			}
			else
			{
				// Custom
				out_text = new byte[(PAC_info.Last_IP.Length + PAC_info.Last_Pwd.Length + 5) * 2];
				new_source = System.Text.Encoding.Unicode.GetBytes(PAC_info.Last_IP);
				encode_source = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, new_source);
				new_source_pwd = System.Text.Encoding.Unicode.GetBytes(PAC_info.Last_Pwd);
				encode_pwd_source = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.Default, new_source_pwd);
			}

			// RememberPassword
			int index = 0;
			// Byte 0 is 't' or 'f'; Read_IPandPwd stops reading at 'f'.
			out_text[index++] = RememberPassword ? (byte)'t' : (byte)'f';
			out_text[index++] = 0;
			out_text[index] = (byte)(13 + (index % 128));
			index++;
			out_text[index++] = 0;
			out_text[index] = (byte)(10 + (index % 128));
			index++;
			out_text[index++] = 0;
			// Encode last IP
			int i;
			// Even positions hold the shifted characters and odd positions hold 0; the reader
			// keeps only the even positions.
			for (i = 0; i < encode_source.Length * 2; i++)
			{
				if (i % 2 == 0)
				{
					out_text[index] = (byte)(encode_source[i / 2] + (index % 128));
					index++;
				}
				else out_text[index++] = 0;
			}
			out_text[index] = (byte)(13 + (index % 128));
			index++;
			out_text[index++] = 0;
			out_text[index] = (byte)(10 + (index % 128));
			index++;
			out_text[index++] = 0;

			// Encode last password
			for (int j = 0; j < encode_pwd_source.Length * 2; j++)
			{
				if (j % 2 == 0)
				{
					out_text[index] = (byte)(encode_pwd_source[j / 2] + (index % 128));
					index++;
				}
				else out_text[index++] = 0;
			}
			// FileMode.Create replaces any earlier file.
			FileStream fs = new FileStream(encrypt, FileMode.Create);
			fs.Write(out_text, 0, out_text.Length);
			fs.Close();
		}

		#region "======Btn & TextBox Event ======"

		/// <summary>
		/// On a parse failure or overflow, shows a message naming the target and leaves IntValue
		/// unchanged.
		/// </summary>
		public static void Ex_Save_Int(ref int IntValue, string text, int sch)
		{
			try
			{
				IntValue = Convert.ToInt32(text);
			}
			catch (FormatException)
			{
				string message = "Cannot convert default integer value of [" + schedule[sch].name + "].";
				message += "\nPlease check the format of default integer value.";
				MessageBox.Show(message);
			}
			catch (OverflowException)
			{
				string message = "Default integer value of [" + schedule[sch].name + "] overflows.";
				message += string.Format("\nPlease ensure integer value is between {0} and {1}.", Int32.MinValue, Int32.MaxValue);
				MessageBox.Show(message);
			}
		}

		/// <summary>
		/// Like Ex_Save_Int, but parses with the current culture, unlike the invariant culture used
		/// in the file.
		/// </summary>
		public static void Ex_Save_Real(ref double RealValue, string text, int sch)
		{
			try
			{
				RealValue = Convert.ToDouble(text);
			}
			catch (FormatException)
			{
				string message = "Cannot convert default real value of [" + schedule[sch].name + "].";
				message += "\nPlease check the format of default real value.";
				MessageBox.Show(message);
			}
			catch (OverflowException)
			{
				string message = "Default real value of [" + schedule[sch].name + "] overflows.";
				message += string.Format("\nPlease ensure real value is between {0} and {1}.", Double.MinValue, Double.MaxValue);
				MessageBox.Show(message);
			}
		}

		/// <summary>
		/// Writes the detail controls for the target into Cur_Schedule. An empty number box stores
		/// 0.
		/// </summary>
		private void Save_Schedule()
		{
			int i = Cur_Schedule;

			schedule[i].m_bTotalEnable = Check_Sch_En.Checked;
			// The boolean default is read from the combo text, "ON" or "OFF".
			schedule[i].m_bBoolean = Cbo_Dv.Text == "ON";

			// Handle value overflow
			if (Text_Integer.Text == "") schedule[i].m_iInteger = 0;
			else Ex_Save_Int(ref schedule[i].m_iInteger, Text_Integer.Text, i);
			if (Text_Real.Text == "") schedule[i].m_fReal = 0.0f;
			else Ex_Save_Real(ref schedule[i].m_fReal, Text_Real.Text, i);
		}

		/// <summary>
		/// Writes the every-year and enable boxes into the shown season.
		/// </summary>
		private void Save_Season()
		{
			int i = Cur_Schedule;
			int j = Cur_Season;
			schedule[i].m_Season[j].m_bEveryYear = Check_Sea_Ev.Checked;
			schedule[i].m_Season[j].m_bTotalEnable = Check_Sea_En.Checked;
		}

		/// <summary>
		/// For day types 0 to 2, writes the enable, the seven weekday boxes and the chosen period
		/// setting. For the special day only the enable, since its dates come from the Holiday3
		/// dialog.
		/// </summary>
		private void Save_Day()
		{
			int sch = Cur_Schedule, sea = Cur_Season, day = Cur_Day;

			if (day != 3)
			{
				schedule[sch].m_Season[sea].m_Day[day].m_bTotalEnable = Check_Day_En.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[0] = Check_Sun.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[1] = Check_Mon.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[2] = Check_Tue.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[3] = Check_Wed.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[4] = Check_Thu.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[5] = Check_Fri.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[6] = Check_Sat.Checked;
				schedule[sch].m_Season[sea].m_Day[day].m_iPS = Cbo_Sch.SelectedIndex;
			}
			else
			{
				schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable = Check_Day_En.Checked;
			}
		}

		/// <summary>
		/// Fills the target-level controls from Selected_Schedule with event_trigger off, so no
		/// handler marks the model as modified.
		/// </summary>
		private void Load_Schedule()
		{
			event_trigger = false;
			int i = Selected_Schedule;
			Check_Sch_En.Text = schedule[i].name;
			Check_Sch_En.Checked = schedule[i].m_bTotalEnable;
			Cbo_Dv.Text = schedule[i].m_bBoolean ? "ON" : "OFF";
			Text_Integer.Text = Convert.ToString(schedule[i].m_iInteger);
			// Convert.ToString(0.0) gives "0", so ".0" is appended to keep the box showing a real
			// value: "0.0".
			Text_Real.Text = Convert.ToString(schedule[i].m_fReal) + (schedule[i].m_fReal == 0.0f ? ".0" : "");
			Refresh_Season_State();
			event_trigger = true;
		}

		/// <summary>
		/// Fills the season controls from Selected_Season. Season 0 shows "Always" instead of
		/// dates. PaintLines then moves the highlight, while Cur_Season still names the old season.
		/// </summary>
		private void Load_Season()
		{
			event_trigger = false;
			int i = Selected_Schedule;
			int j = Selected_Season;
			Check_Sea_En.Text = Target.m_Season_name[j];
			// Season 0 hides the date controls because it has no range.
			Season_Default_Selected(j == 0);

			Check_Sea_En.Checked = schedule[i].m_Season[j].m_bTotalEnable;
			Check_Sea_Ev.Checked = schedule[i].m_Season[j].m_bEveryYear;
			From = schedule[i].m_Season[j].m_Date_From;
			Lab_Date_From.Text = Date_Proc(From, !schedule[i].m_Season[j].m_bEveryYear);
			To = schedule[i].m_Season[j].m_Date_To;
			Lab_Date_To.Text = Date_Proc(To, !schedule[i].m_Season[j].m_bEveryYear);
			Refresh_Schedule_Routine(i, j);
			PaintLines(false);

			event_trigger = true;
		}

		/// <summary>
		/// Fills the day controls from Selected_Day. Day types 0 to 2 use weekday boxes and a
		/// period combo; the special day swaps them for the date button.
		/// </summary>
		private void Load_Day()
		{
			event_trigger = false;
			int sch = Selected_Schedule, sea = Selected_Season, day = Selected_Day;
			Check_Day_En.Text = Target.m_Day_name[day];

			if (day != 3)
			{
				// To avoid "Btn_Data.Visible = false" error
				if (g_ScreenState == ScreenState.Schedule_Info) Holiday3_Selected(false);
				Check_Day_En.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bTotalEnable;
				Check_Sun.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[0];
				Check_Mon.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[1];
				Check_Tue.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[2];
				Check_Wed.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[3];
				Check_Thu.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[4];
				Check_Fri.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[5];
				Check_Sat.Checked = schedule[sch].m_Season[sea].m_Day[day].m_bCheck_Day[6];
				Cbo_Sch.SelectedIndex = schedule[sch].m_Season[sea].m_Day[day].m_iPS;
			}
			else
			{
				Check_Day_En.Checked = schedule[sch].m_Season[sea].m_Special_Day.m_bTotalEnable;
				Holiday3_Selected(true);
			}
			event_trigger = true;
		}
		#endregion

		#region Disp page add
		//Parameter
		private void Holiday3_Selected(bool Enable)
		{
			// True shows the date button for the special day and hides the weekday boxes, the
			// combo and its label. False does the reverse and highlights the period button the day
			// uses.
			Check_Sun.Visible =
			Check_Mon.Visible =
			Check_Tue.Visible =
			Check_Wed.Visible =
			Check_Thu.Visible =
			Check_Fri.Visible =
			Check_Sat.Visible = !Enable;
			Btn_Date.Visible = Enable;
			Cbo_Sch.Visible = !Enable;
			label1.Visible = !Enable;

			Button default_button = new Button();
			if (Enable == true)
			{
				Button[] button = new Button[] { Btn_Sch1, Btn_Sch2, Btn_Sch3, Btn_Sch4, Btn_Sch5 };
				for (int i = 0; i < 5; i++)
				{
					button[i].ForeColor = default_button.ForeColor;
					button[i].BackColor = default_button.BackColor;
				}
			}
			else
			{
				int sch = Selected_Schedule, sea = Selected_Season, day = Selected_Day;
				Button[] button = new Button[] { Btn_Sch1, Btn_Sch2, Btn_Sch3, Btn_Sch4,  Btn_Sch5 };
				foreach (Button b in button)
				{
					b.ForeColor = Color.Black;
					b.BackColor = default_button.BackColor;
				}
				// The button at the day's period-setting index gets the same highlight as the one
				// Cbo_Sch_SelectedIndexChanged applies.
				button[schedule[sch].m_Season[sea].m_Day[day].m_iPS].ForeColor = Color.White;
				button[schedule[sch].m_Season[sea].m_Day[day].m_iPS].BackColor = Color.CadetBlue;
			}
		}

		/// <summary>
		/// Moves focus to the highest level whose enable is off, so the user lands on the box to
		/// tick next.
		/// </summary>
		private void Chk_GetFocus(bool sch, bool sea, bool day)
		{
			if (sch && sea && day)
			{
				if (g_ScreenState == ScreenState.Schedule_List) Btn_Back.Focus();
			}
			else
			{
				if (!sch) Check_Sch_En.Focus();
				else if (!sea) Check_Sea_En.Focus();
				else if (!day) Check_Day_En.Focus();
			}
		}

		/// <summary>
		/// Applies the three enables top-down. A disabled level also disables everything below it
		/// through the cascade in Sch_Enable and Sea_Enable.
		/// </summary>
		private void Enable_State(bool sch, bool sea, bool day)
		{
			if (sch == true)
			{
				Sch_Enable(true);
				if (sea == true)
				{
					Sea_Enable(true);
					if (day == true)
					{
						Day_Enable(true);
						Chk_GetFocus(sch, sea, day);
					}
					else
					{
						Day_Enable(false);
						Chk_GetFocus(sch, sea, day);
					}
				}
				else
				{
					Sea_Enable(false);
					Chk_GetFocus(sch, sea, day);
				}
			}
			else
			{
				Sch_Enable(false);
				Chk_GetFocus(sch, sea, day);
			}
		}

		/// <summary>
		/// False also calls Sea_Enable(false), which in turn calls Day_Enable(false), so one call
		/// greys out every lower level.
		/// </summary>
		private void Sch_Enable(bool Enable)
		{
			Cbo_Dv.Enabled =
			Text_Integer.Enabled =
			Text_Real.Enabled =
			Check_Sea_En.Enabled =
			Btn_Sea[0].Enabled =
			Btn_Sea[1].Enabled =
			Btn_Sea[2].Enabled =
			Btn_Sea[3].Enabled =
			Btn_Sea[4].Enabled =
			Lab_Sea.Enabled = Enable;
			if (Enable == false) Sea_Enable(false);
		}

		private void Sea_Enable(bool Enable)
		{
			Check_Day_En.Enabled =
			Check_Sea_Ev.Enabled = Enable;
			// From and To stay disabled for every-year seasons even when the season is enabled.
			Btn_From.Enabled =
			Btn_To.Enabled = Enable && !Check_Sea_Ev.Checked;
			Rad_Day[0].Enabled =
			Rad_Day[1].Enabled =
			Rad_Day[2].Enabled =
			Rad_Day[3].Enabled =
			Btn_Sch1.Enabled =
			Btn_Sch2.Enabled =
			Btn_Sch3.Enabled =
			Btn_Sch4.Enabled =
			Btn_Sch5.Enabled =
			Lab_Day.Enabled = Enable;
			// A disabled season also disables its day controls.
			if (Enable == false) Day_Enable(false);
		}

		/// <summary>
		/// Weekday boxes, the period combo and the date button all follow the day enable.
		/// </summary>
		private void Day_Enable(bool Enable)
		{
			Check_Sun.Enabled =
			Check_Mon.Enabled =
			Check_Tue.Enabled =
			Check_Wed.Enabled =
			Check_Thu.Enabled =
			Check_Fri.Enabled =
			Check_Sat.Enabled =
			Cbo_Sch.Enabled =
			Btn_Date.Enabled = Enable;
		}

		/// <summary>
		/// True is for season 0: the date labels, date buttons and every-year box are hidden and
		/// "Always" is shown.
		/// </summary>
		private void Season_Default_Selected(bool Enable)
		{
			Lab_Date_From.Visible =
			Lab_Date_To.Visible =
			Btn_From.Visible =
			Btn_To.Visible =
			Check_Sea_Ev.Visible = !Enable;
			Lab_Always.Visible = Enable;
		}
		#endregion

		#region Date Selection Sort
		/// <summary>
		/// Selection sort on full dates that keeps index_arr in step with date_arr, so callers can
		/// map sorted dates back to their slots. Only the first count entries are sorted. Sorting 5
		/// March, 1 March and 3 March with indexes 0, 1, 2 gives 1, 3, 5 March with indexes 1, 2,
		/// 0.
		/// </summary>
		public static void Date_Selection_Sort(DateTime[] date_arr, int[] index_arr, int count)
		{
			DateTime Temp;
			int i, Min, Temp2;
			bool IsChange = false;

			for (int j = 0; j < count - 1; j++)
			{
				Min = j;
				for (i = j + 1; i < count; i++)
				{
					if (Date_Smaller(date_arr[i], date_arr[Min], true))
					{
						// IsChange marks that a smaller date was found in this pass, so a swap is
						// needed. It is reset after each swap.
						IsChange = true;
						Min = i;
					}
				}

				// Swap
				if (IsChange)
				{
					IsChange = false;
					Temp = date_arr[j];
					Temp2 = index_arr[j];

					date_arr[j] = date_arr[Min];
					index_arr[j] = index_arr[Min];

					date_arr[Min] = Temp;
					index_arr[Min] = Temp2;
				}
			}
		}

		/// <summary>
		/// The same sort, comparing month and day only, for every-year seasons.
		/// </summary>
		public static void Date_Selection_Sort_No_Year(DateTime[] date_arr, int[] index_arr, int count)
		{
			DateTime Temp;
			int i, Min, Temp2;
			bool IsChange = false;

			for (int j = 0; j < count - 1; j++)
			{
				Min = j;
				for (i = j + 1; i < count; i++)
				{
					if (Date_Smaller(date_arr[i], date_arr[Min], false))
					{
						IsChange = true;
						Min = i;
					}
				}

				// Swap
				if (IsChange)
				{
					IsChange = false;
					Temp = date_arr[j];
					Temp2 = index_arr[j];

					date_arr[j] = date_arr[Min];
					index_arr[j] = index_arr[Min];

					date_arr[Min] = Temp;
					index_arr[Min] = Temp2;
				}
			}
		}

		#endregion

		#region Network

		/// <summary>
		/// Validates first, and offers to save unsaved edits, since only saved and error-free
		/// settings get this far. Then it asks for the address and password, disables both transfer
		/// buttons and starts the send worker.
		/// </summary>
		private void Btn_SendFile_Click(object sender, EventArgs e)
		{
			// A socket that is not null means a send is running; CloseSocket_AndShowMsg sets it
			// back to null when the send ends.
			if (m_Socket_Send != null) return;

			// Error input avoiding
			if (Error_Detect())
			{
				Show_Err_Msg();
				return;
			}
			else
			{
				if (error_form != null && error_form.IsHandleCreated) error_form.Close();
			}

			if (m_bModified)
			{
				string MsgToShow = "This setting has not saved yet.\nDo you want to save now ?";
				string Title = "Save";
				DialogResult result = MessageBox.Show(
					MsgToShow,
					Title,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1
					);

				if (result != DialogResult.Yes) return;
				else
				{
					if (saveFileDialog1.ShowDialog() == DialogResult.OK)
					{
						this.Title = Text_Title.Text;
						Write_File();
						Clear_ByteBuffer();
						m_bModified = false;
						openFileDialog1.FileName = saveFileDialog1.FileName;
					}
					else return;
				}
			}

			if (!Get_Remote_IP(out m_IPandPort_Send, "Controller info", out m_sPwd)) return;
			Btn_SendFile.Enabled = Btn_GetFile.Enabled = false;
			// With 10000 ms timeouts, a Send or Receive that stalls throws SocketException, which
			// the worker reports.
			m_Socket_Send = new Socket(AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, ProtocolType.Tcp);
			m_Socket_Send.SendTimeout = 10000;
			m_Socket_Send.ReceiveTimeout = 10000;
			m_SendBuffer = new byte[SENDBUFFSIZE];
			m_RecvBuffer = new byte[RECVBUFFSIZE];

			t_Thread_NetWork = new Thread(new ThreadStart(Thread_NetWork_SendFile));
			t_Thread_NetWork.IsBackground = true;
			t_Thread_NetWork.Start();
		}

		/// <summary>
		/// Starts the receive worker. On the first page it blocks until the worker signals
		/// Network_Thread_Finished, then switches to the target list if every byte arrived.
		/// </summary>
		private void Btn_GetFile_Click(object sender, EventArgs e)
		{
			if (m_Socket_Recv != null) return;
			if (!Get_Remote_IP(out m_IPandPort_Recv, "Controller info", out m_sPwd)) return;

			Btn_SendFile.Enabled = Btn_GetFile.Enabled = false;
			m_Socket_Recv = new Socket(AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, ProtocolType.Tcp);
			m_Socket_Recv.SendTimeout = 10000;
			m_Socket_Recv.ReceiveTimeout = 10000;
			m_SendBuffer = new byte[SENDBUFFSIZE];
			m_RecvBuffer = new byte[RECVBUFFSIZE];

			// For Module
			event_trigger = false;
			t_Thread_NetWork = new Thread(new ThreadStart(Thread_NetWork_RecvFile));
			t_Thread_NetWork.IsBackground = true;
			t_Thread_NetWork.Start();

			// Only the first page waits here. On other pages the worker's results arrive through
			// Invoke while the UI keeps running.
			if (g_ScreenState == ScreenState.First_Page)
			{
				Network_Thread_Finished.WaitOne();
				if (TotalSize != 0 && RecvBytes == TotalSize)
					All_Component_Visible(ScreenState.Schedule_List);
			}
			event_trigger = true;
		}

		/// <summary>
		/// Handshake: the controller speaks first; a 6-byte request goes back; then the payload and
		/// its CRCs are sent in chunks of up to 2000 bytes; the controller's final 6-byte reply
		/// must equal the request. Every exit goes through CloseSocket_AndShowMsg on the UI thread.
		/// </summary>
		private void Thread_NetWork_SendFile()
		{
			// Pcwd
			CloseAndShow MyDelegate = new CloseAndShow(CloseSocket_AndShowMsg);
			int Uint32Pwd = 0;
			try
			{
				Uint32Pwd = Convert.ToInt32(m_sPwd);
			}
			catch (FormatException)
			{
				this.Invoke(MyDelegate, new object[] { true, "Password error." });
				return;
			}
			catch (OverflowException)
			{
				this.Invoke(MyDelegate, new object[] { true, "Password error." });
				return;
			}
			// Rejects a leading zero on a nonzero value, so "0123" is refused while "0" itself is
			// accepted.
			if (Uint32Pwd != 0 && m_sPwd[0] == '0')
			{
				this.Invoke(MyDelegate, new object[] { true, "Password error." });
				return;
			}

			// Start transmit
			// 1st packet
			try
			{
				m_Socket_Send.Connect(m_IPandPort_Send);
			}
			catch (SocketException)
			{
				this.Invoke(MyDelegate, new object[] { true, "Remote PAC doesn't response. May be\n1. Password incorrect\n2. Communication error\n3. PAC doesn't enable schedule control." });
				return;
			}
			try
			{
				// The first reply's bytes 0 to 3 are mixed into the request checksum below.
				m_RecvLength = m_Socket_Send.Receive(m_RecvBuffer, m_RecvBuffer.Length, SocketFlags.None);
			}
			catch (SocketException)
			{
				this.Invoke(MyDelegate, new object[] { true, "First receive error." });
				return;
			}

			// Serializes the model again from scratch, since b_buf may hold other data.
			Clear_ByteBuffer();
			Write_Title_Schedule_Enable();
			for (int i = 0; i < 10; i++) Write_Schedule(i);

			FileSize = pos_to_write;
			pos_to_write = 0;

			// For 4500 bytes: (4500 - 1) / 2000 + 1 = 3 packets, and TotalSize = 4500 + 3 * 2 =
			// 4506.
			PacketNum = (uint)(FileSize - 1) / SENDBUFFSIZE + 1;
			TotalSize = (uint)FileSize + PacketNum * 2; // 2 is for CRC
			SendBytes = 0;

			// 1st Packet
			byte Pwd_Byte0 = (byte)(Uint32Pwd & 0xFF);
			byte Pwd_Byte1 = (byte)((Uint32Pwd >> 8) & 0xFF);
			byte Pwd_Byte2 = (byte)((Uint32Pwd >> 16) & 0xFF);
			byte Pwd_Byte3 = (byte)((Uint32Pwd >> 24) & 0xFF);
			byte Size_Byte0 = (byte)(FileSize & 0xFF);
			byte Size_Byte1 = (byte)((FileSize >> 8) & 0xFF);
			byte Size_Byte2 = (byte)((FileSize >> 16) & 0xFF);
			byte Size_Byte3 = (byte)((FileSize >> 24) & 0xFF);
			byte[] Prev = new byte[6];
			// The checksum covers a 12-byte mix of password bytes, the controller's four reply
			// bytes and the size bytes. Only the checksum is sent, so the password itself never
			// goes over the wire.
			byte[] preReq = {	Pwd_Byte0, Pwd_Byte1, m_RecvBuffer[0],
								Size_Byte0, Size_Byte1, Size_Byte2, Size_Byte3,
								m_RecvBuffer[1], m_RecvBuffer[2], m_RecvBuffer[3],
								Pwd_Byte2, Pwd_Byte3												};

			// The request carries the size, little-endian, in bytes 0 to 3 and the checksum in
			// bytes 4 and 5.
			Prev[0] = Size_Byte0;
			Prev[1] = Size_Byte1;
			Prev[2] = Size_Byte2;
			Prev[3] = Size_Byte3;
			CRC.Check_Sum(preReq.Length, preReq, out Prev[4], out Prev[5]);
			try
			{
				m_Socket_Send.Send(Prev, Prev.Length, SocketFlags.None);
			}
			catch (SocketException)
			{
				this.Invoke(MyDelegate, new object[] { true, "First send error." });
				return;
			}

			// TotalSendBuffer
			m_TotalSendBuffer = new byte[TotalSize];
			// CRCBuffer, 2 is for CRC
			m_CrcBuffer = new byte[PacketNum, 2];

			// Set all CRC from element
			for (long i = 0; i < PacketNum; i++)
			{
				// Each packet's CRC covers only its own data bytes; the last packet may be shorter
				// than 2000.
				byte[] element = Generate_FullElementBuffer(b_buf, (int)i, i == PacketNum - 1);
				CRC.Check_Sum(element.Length, element, out m_CrcBuffer[i, 0], out m_CrcBuffer[i, 1]);
			}

			// Show send progress thread
			Generate_TotalSendBuffElement();
			// b_buf is cleared only after its bytes have been copied into m_TotalSendBuffer.
			Clear_ByteBuffer();
			// The progress window runs on its own thread and message loop, so it keeps drawing
			// while this worker blocks in Send.
			Thread thread = new Thread(new ThreadStart(Thread_Show_SendProgress));
			thread.IsBackground = true;
			thread.Start();

			while (true)
			{
				if (!m_Socket_Send.Connected)
				{
					this.Invoke(MyDelegate, new object[] { true, "Send file error. It might be incorrect password or ethernet problem." });
					return;
				}
				else
				{
					if (SendBytes == TotalSize)
					{
						// Final
						try
						{
							// Once every byte is out, the controller must echo the 6-byte request
							// exactly for the send to count as a success.
							m_RecvLength = m_Socket_Send.Receive(m_RecvBuffer, m_RecvBuffer.Length, SocketFlags.None);
						}
						catch (SocketException)
						{
							this.Invoke(MyDelegate, new object[] { true, "Final receive error." });
							return;
						}

						if (m_RecvLength != 6)
						{
							this.Invoke(MyDelegate, new object[] { true, "Final receive byte num error." });
							return;
						}

						for (int i = 0; i < 6; i++)
						{
							if (m_RecvBuffer[i] != Prev[i])
							{
								this.Invoke(MyDelegate, new object[] { true, "Final receive check error." });
								return;
							}
						}

						// Success
						this.Invoke(MyDelegate, new object[] { true, "Send file success." });
						return;
					}
					else
					{
						try
						{
							// Sends from offset SendBytes at most 2000 bytes, or what is left.
							// Send may return fewer bytes, and the loop picks up from the new
							// offset.
							SendBytes += (uint)m_Socket_Send.Send(m_TotalSendBuffer, (int)SendBytes, (int)((TotalSize - SendBytes >= SENDBUFFSIZE) ? SENDBUFFSIZE : TotalSize - SendBytes), SocketFlags.None);
						}
						catch (SocketException)
						{
							Progress_Changed.Set();
							this.Invoke(MyDelegate, new object[] { true, "Send file error. It might be incorrect password or ethernet problem." });
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same handshake as the send, with the size bytes set to zero. The controller then answers
		/// with a 4-byte size: 0 means no settings and -1 a wrong password. The payload and CRCs
		/// are received, the checksums are recomputed, and a match is parsed on the UI thread.
		/// </summary>
		private void Thread_NetWork_RecvFile()
		{
			// Pcwd
			CloseAndShow MyDelegate = new CloseAndShow(CloseSocket_AndShowMsg);
			int Uint32Pwd = 0;

			try
			{
				Uint32Pwd = Convert.ToInt32(m_sPwd);
			}
			catch (FormatException)
			{
				// The event is released before Invoke on each exit, because on the first page the
				// UI thread is blocked in WaitOne and could not run the invoked call.
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Password error." });
				return;
			}
			catch (OverflowException)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Password error." });
				return;
			}
			if (Uint32Pwd != 0 && m_sPwd[0] == '0')
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Password error." });
				return;
			}

			// Start transmit
			// 1st packet
			try
			{
				m_Socket_Recv.Connect(m_IPandPort_Recv);
			}
			catch (SocketException)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Remote PAC doesn't response. It might be ethernet problem or PAC doesn't enable schedule control." });
				return;
			}
			if (!m_Socket_Recv.Connected)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Connect error." });
				return;
			}

			// Send request packet
			try
			{
				m_RecvLength = m_Socket_Recv.Receive(m_RecvBuffer, m_RecvBuffer.Length, SocketFlags.None);
			}
			catch (SocketException)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "First receive error." });
				return;
			}

			byte Pwd_Byte0 = (byte)(Uint32Pwd & 0xFF);
			byte Pwd_Byte1 = (byte)((Uint32Pwd >> 8) & 0xFF);
			byte Pwd_Byte2 = (byte)((Uint32Pwd >> 16) & 0xFF);
			byte Pwd_Byte3 = (byte)((Uint32Pwd >> 24) & 0xFF);

			byte[] Prev = new byte[6];
			// Zero size bytes tell the controller this request asks for its settings rather than
			// announcing a send.
			Prev[0] = 0;
			Prev[1] = 0;
			Prev[2] = 0;
			Prev[3] = 0;
			byte[] preReq = {	Pwd_Byte0, Pwd_Byte1, m_RecvBuffer[0],
								0, 0, 0, 0,
								m_RecvBuffer[1], m_RecvBuffer[2], m_RecvBuffer[3],
								Pwd_Byte2, Pwd_Byte3												};
			CRC.Check_Sum(preReq.Length, preReq, out Prev[4], out Prev[5]);
			try
			{
				m_Socket_Recv.Send(Prev, Prev.Length, SocketFlags.None);
			}
			catch (SocketException)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "First send error." });
				return;
			}

			// Get total t_size (PC is RecvBuffer)
			try
			{
				m_Socket_Recv.Receive(m_RecvBuffer, m_RecvBuffer.Length, SocketFlags.None);
			}
			catch (SocketException)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Receive 4 bytes filesize error." });
				return;
			}
			// Little-endian 32-bit value; four 0xFF bytes give -1.
			FileSize = (m_RecvBuffer[0] | m_RecvBuffer[1] << 8 | m_RecvBuffer[2] << 16 | m_RecvBuffer[3] << 24);
			if (FileSize == 0)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, string.Format("No schedule setting found in the target PAC({0}).", m_IPandPort_Recv.Address.ToString()) });
				return;
			}
			if (FileSize == -1)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Incorrect password." });
				return;
			}
			// Sizes above b_buf's length are refused, so the parse step never needs a larger
			// buffer than the one it has.
			if (FileSize < 0 || FileSize > b_buf.Length)
			{
				if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
				this.Invoke(MyDelegate, new object[] { false, "Receive 4 bytes filesize error." });
				return;
			}


			// Same packet arithmetic as the send, so the expected total includes the controller's
			// CRC pairs.
			PacketNum = (uint)(FileSize - 1) / SENDBUFFSIZE + 1;
			TotalSize = (uint)FileSize + PacketNum * 2; // 2 is for CRC
			RecvBytes = 0;
			// TotalSendBuffer
			m_TotalSendBuffer = new byte[TotalSize];

			// Show progress
			Thread thread = new Thread(new ThreadStart(Thread_Show_RecvProgress));
			thread.IsBackground = true;
			thread.Start();

			while (true)
			{
				// A dropped connection before completion ends the loop with a message.
				if (!m_Socket_Recv.Connected)
				{
					if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
					this.Invoke(MyDelegate, new object[] { true, "Transmission errror. it might be ethernet error" });
					return;
				}
				else if (RecvBytes == TotalSize)
				{
					// CRCBuffer, 2 is for CRC
					m_CrcBuffer = new byte[PacketNum, 2];

					// Set all CRC from element
					for (int i = 0; i < PacketNum; i++)
					{
						// Recomputes each packet's CRC over the received data bytes only.
						byte[] element = Generate_FullElementBuffer(m_TotalSendBuffer, i, i == PacketNum - 1);
						CRC.Check_Sum(element.Length, element, out m_CrcBuffer[i, 0], out m_CrcBuffer[i, 1]);
					}

					bool Right = true;
					for (int i = 0; i < PacketNum; i++)
					{
						// The CRC of packet i sits after the data at FileSize + 2i; for 4500 data
						// bytes, packet 2's pair is at 4504 and 4505.
						if (m_TotalSendBuffer[FileSize + i * 2] != m_CrcBuffer[i, 0] || m_TotalSendBuffer[FileSize + i * 2 + 1] != m_CrcBuffer[i, 1])
						{
							Right = false; break;
						}
					}
					if (Right)
					{
						// Recv file success
						// Network_Thread_Finished is set only when the fetch started from the
						// first page. That is the only case where Btn_GetFile_Click waits on it,
						// so it is released before the file is read on the UI thread below.
						if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
						try
						{
							// Read_Total and Refresh_Target_State set the form's controls, so the
							// file is read on the form's own thread.
							this.Invoke(new MethodInvoker(delegate
							{
								//Transfer to B_buf
								if (b_buf.Length < FileSize) b_buf = new byte[FileSize];
								// The received bytes are copied into a zeroed b_buf, so
								// ReadLine_Byte stops cleanly at the end of the data.
								Clear_ByteBuffer();
								for (int i = 0; i < FileSize; i++)
								{
									b_buf[i] = m_TotalSendBuffer[i];
								}
								Read_Total();
								Refresh_Target_State();
								Clear_ByteBuffer();
								m_bModified = false;
							}));
						}
						catch (Exception)
						{
							// Read_Total has already said "File format error" and reset the targets.
							this.Invoke(MyDelegate, new object[] { false, "Receive file error." });
							return;
						}
						this.Invoke(MyDelegate, new object[] { false, "Receive file success." });
						return;
					}
					else
					{
						// Exception
						if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
						this.Invoke(MyDelegate, new object[] { false, "Final receive check error." });
						return;
					}
				}
				else
				{
					// Load File
					try
					{
						// The receive length is limited to SENDBUFFSIZE and to the space left in
						// m_TotalSendBuffer, so a reply can never write past TotalSize. A receive of
						// 0 bytes means the controller closed the connection before all arrived.
						m_RecvLength = m_Socket_Recv.Receive(m_TotalSendBuffer, (int)RecvBytes, (int)((m_TotalSendBuffer.Length - RecvBytes) >= SENDBUFFSIZE ? SENDBUFFSIZE : (m_TotalSendBuffer.Length - RecvBytes)), SocketFlags.None);
						if (m_RecvLength == 0) throw new SocketException((int)SocketError.ConnectionReset);
						RecvBytes += (uint)m_RecvLength;
					}
					catch (SocketException)
					{
						// Wakes the progress window so it closes, as a failed send does.
						Progress_Changed.Set();
						if (g_ScreenState == ScreenState.First_Page) Network_Thread_Finished.Set();
						this.Invoke(MyDelegate, new object[] { false, "Receive file error." });
						return;
					}
				}
			}
		}

		/// <summary>
		/// Used on both sides: on a send with b_buf, on a receive with m_TotalSendBuffer. Only the
		/// data region below FileSize is read.
		/// </summary>
		private byte[] Generate_FullElementBuffer(byte[] buff, int packet_index, bool IsLast)
		{
			byte[] element;
			int length;
			// The last packet holds the bytes after the full packets before it. For 4500 bytes that
			// is 500, and for 4000 bytes it is a full 2000.
			if (!IsLast) length = SENDBUFFSIZE;
			else length = FileSize - packet_index * SENDBUFFSIZE;

			element = new byte[length];
			for (int i = 0; i < length; i++)
				element[i] = buff[packet_index * SENDBUFFSIZE + i];

			return element;
		}

		/// <summary>
		/// Copies up to 2000 bytes of m_TotalSendBuffer from start_index and stops at TotalSize,
		/// leaving the rest of the returned array zero. Its local b_buf hides the field of the same
		/// name.
		/// </summary>
		private byte[] Generate_SendBuffElement(byte[] buff, uint start_index)
		{
			byte[] b_buf = new byte[SENDBUFFSIZE];
			for (int i = 0; i < SENDBUFFSIZE; i++)
			{
				if (i + (long)start_index == TotalSize) break;
				b_buf[i] = m_TotalSendBuffer[i + (long)start_index];
			}
			return b_buf;
		}

		/// <summary>
		/// Copies the FileSize data bytes, then writes each CRC pair. (i - FileSize) / 2 picks the
		/// packet, and i advances by two in that region; with FileSize 4500, offsets 4500 and 4501
		/// hold packet 0's pair.
		/// </summary>
		private void Generate_TotalSendBuffElement()
		{
			// 2 is for CRC
			for (uint i = 0; i < TotalSize; i++)
			{
				if (i < FileSize) m_TotalSendBuffer[i] = b_buf[i];
				else
				{
					m_TotalSendBuffer[i] = m_CrcBuffer[(i - FileSize) / 2, 0];
					m_TotalSendBuffer[i + 1] = m_CrcBuffer[(i - FileSize) / 2, 1];
					i++;
				}
			}
		}

		/// <summary>
		/// Shows the connection dialog. Cancel and a bad address return false with empty outputs.
		/// Cancel still copies the remember choice, and a parse failure does not. Success pairs the
		/// parsed address with PORTNUM.
		/// </summary>
		public static bool Get_Remote_IP(out IPEndPoint IPandPort, string Title, out string Pwd)
		{
			PAC_info info = new PAC_info(Title);
			if (info.ShowDialog() != DialogResult.OK)
			{
				Pwd = "";
				IPandPort = null;
				RememberPassword = PAC_info.m_bRemember_Password;
				return false;
			}

			// Input format abort
			IPAddress Address;
			if (!IPAddress.TryParse(info.for_return_IP, out Address))
			{
				MessageBox.Show("IP format error.");
				Pwd = "";
				IPandPort = null;
				return false;
			}

			Pwd = info.for_return_Pwd;
			RememberPassword = PAC_info.m_bRemember_Password;
			IPandPort = new IPEndPoint(Address, PORTNUM);
			return true;
		}

		/// <summary>
		/// Runs on the UI thread through Invoke. Nulling the socket reopens the guard in the click
		/// handler, and both buttons are re-enabled after the message is closed.
		/// </summary>
		private void CloseSocket_AndShowMsg(bool IsSend, string MsgToShow)
		{
			if (IsSend)
			{
				if (m_Socket_Send != null) m_Socket_Send.Close();
				m_Socket_Send = null;
				Clear_ByteBuffer();
			}
			else
			{
				if (m_Socket_Recv != null) m_Socket_Recv.Close();
				m_Socket_Recv = null;
			}
			MessageBox.Show(MsgToShow);
			Btn_SendFile.Enabled = Btn_GetFile.Enabled = true;
		}

		/// <summary>
		/// Application.Run gives the progress form its own message loop on this thread; the thread
		/// is aborted once that loop returns.
		/// </summary>
		private void Thread_Show_SendProgress()
		{
			Application.Run(new NetWork_Progress(true));
			System.Threading.Thread.CurrentThread.Abort();
		}

		/// <summary>
		/// The receive counterpart of Thread_Show_SendProgress, with the same message loop and the
		/// same abort after it returns.
		/// </summary>
		private void Thread_Show_RecvProgress()
		{
			Application.Run(new NetWork_Progress(false));
			System.Threading.Thread.CurrentThread.Abort();
		}

		#endregion

		#region windows form designer

		/// <summary>
		/// Opens the time dialog only when its constructor reports that it initialized.
		/// </summary>
		private void Btn_PAC_Time_Click(object sender, EventArgs e)
		{
			IPEndPoint IPandPort;
			string Pwd;
			if (Get_Remote_IP(out IPandPort, "Controller info", out Pwd))
			{
				PAC_Time form = new PAC_Time(IPandPort, Pwd);
				if (form.Initial_Success) form.ShowDialog();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates and places the designer controls and wires their handlers; the code-made buttons
		/// and extra handlers are added later in My_Initial.
		/// </summary>
		private void InitializeComponent()
		{
			this.Btn_Load = new System.Windows.Forms.Button();
			this.Lab_Title = new System.Windows.Forms.Label();
			this.Btn_Save = new System.Windows.Forms.Button();
			this.Text_Title = new System.Windows.Forms.TextBox();
			this.Check_Sch_En = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Cbo_Dv = new System.Windows.Forms.ComboBox();
			this.Text_Integer = new System.Windows.Forms.TextBox();
			this.Text_Real = new System.Windows.Forms.TextBox();
			this.Check_Sea_En = new System.Windows.Forms.CheckBox();
			this.Btn_From = new System.Windows.Forms.Button();
			this.Btn_To = new System.Windows.Forms.Button();
			this.Lab_Date_From = new System.Windows.Forms.Label();
			this.Check_Sea_Ev = new System.Windows.Forms.CheckBox();
			this.Btn_Back = new System.Windows.Forms.Button();
			this.Check_Day_En = new System.Windows.Forms.CheckBox();
			this.Btn_Date = new System.Windows.Forms.Button();
			this.Check_Sat = new System.Windows.Forms.CheckBox();
			this.Check_Fri = new System.Windows.Forms.CheckBox();
			this.Check_Thu = new System.Windows.Forms.CheckBox();
			this.Check_Wed = new System.Windows.Forms.CheckBox();
			this.Check_Tue = new System.Windows.Forms.CheckBox();
			this.Check_Mon = new System.Windows.Forms.CheckBox();
			this.Check_Sun = new System.Windows.Forms.CheckBox();
			this.Cbo_Sch = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.Btn_SendFile = new System.Windows.Forms.Button();
			this.Btn_GetFile = new System.Windows.Forms.Button();
			this.Lab_Day = new System.Windows.Forms.Label();
			this.Lab_Sea = new System.Windows.Forms.Label();
			this.Lab_Date_To = new System.Windows.Forms.Label();
			this.Lab_Sch = new System.Windows.Forms.Label();
			this.Btn_New = new System.Windows.Forms.Button();
			this.Lab_Always = new System.Windows.Forms.Label();
			this.Btn_PAC_Time = new System.Windows.Forms.Button();
			this.Btn_Sch1 = new System.Windows.Forms.Button();
			this.Btn_Sch2 = new System.Windows.Forms.Button();
			this.Btn_Sch3 = new System.Windows.Forms.Button();
			this.Btn_Sch4 = new System.Windows.Forms.Button();
			this.Btn_Sch5 = new System.Windows.Forms.Button();
			this.Btn_Help = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Btn_Load
			// 
			this.Btn_Load.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_Load.Location = new System.Drawing.Point(549, 0);
			this.Btn_Load.Name = "Btn_Load";
			this.Btn_Load.Size = new System.Drawing.Size(102, 39);
			this.Btn_Load.TabIndex = 174;
			this.Btn_Load.Text = "Open from PC";
			this.Btn_Load.UseVisualStyleBackColor = true;
			this.Btn_Load.Click += new System.EventHandler(this.Btn_Load_Click);
			// 
			// Lab_Title
			// 
			this.Lab_Title.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Title.Location = new System.Drawing.Point(12, 46);
			this.Lab_Title.Name = "Lab_Title";
			this.Lab_Title.Size = new System.Drawing.Size(47, 22);
			this.Lab_Title.TabIndex = 169;
			this.Lab_Title.Text = "Title :";
			this.Lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Btn_Save
			// 
			this.Btn_Save.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_Save.Location = new System.Drawing.Point(0, 0);
			this.Btn_Save.Name = "Btn_Save";
			this.Btn_Save.Size = new System.Drawing.Size(94, 39);
			this.Btn_Save.TabIndex = 5;
			this.Btn_Save.Text = "Save to PC";
			this.Btn_Save.UseVisualStyleBackColor = true;
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			// 
			// Text_Title
			// 
			this.Text_Title.Location = new System.Drawing.Point(65, 47);
			this.Text_Title.Name = "Text_Title";
			this.Text_Title.Size = new System.Drawing.Size(829, 22);
			this.Text_Title.TabIndex = 7;
			this.Text_Title.Text = "Title";
			// 
			// Check_Sch_En
			// 
			this.Check_Sch_En.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Check_Sch_En.Location = new System.Drawing.Point(202, 40);
			this.Check_Sch_En.Name = "Check_Sch_En";
			this.Check_Sch_En.Size = new System.Drawing.Size(106, 32);
			this.Check_Sch_En.TabIndex = 9;
			this.Check_Sch_En.Text = "Enable";
			this.Check_Sch_En.UseVisualStyleBackColor = true;
			this.Check_Sch_En.CheckStateChanged += new System.EventHandler(this.Check_Sch_En_CheckStateChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(358, 49);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(107, 19);
			this.label2.TabIndex = 0;
			this.label2.Text = "Default Value";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label3.Location = new System.Drawing.Point(453, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(90, 22);
			this.label3.TabIndex = 1;
			this.label3.Text = "Boolean";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label4.Location = new System.Drawing.Point(567, 23);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(107, 22);
			this.label4.TabIndex = 2;
			this.label4.Text = "Integer";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label5.Location = new System.Drawing.Point(705, 23);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(134, 22);
			this.label5.TabIndex = 3;
			this.label5.Text = "Real";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// Cbo_Dv
			// 
			this.Cbo_Dv.Location = new System.Drawing.Point(471, 48);
			this.Cbo_Dv.Name = "Cbo_Dv";
			this.Cbo_Dv.Size = new System.Drawing.Size(72, 20);
			this.Cbo_Dv.TabIndex = 14;
			this.Cbo_Dv.SelectedIndexChanged += new System.EventHandler(this.Cbo_Dv_SelectedIndexChanged);
			// 
			// Text_Integer
			// 
			this.Text_Integer.Location = new System.Drawing.Point(567, 46);
			this.Text_Integer.Name = "Text_Integer";
			this.Text_Integer.Size = new System.Drawing.Size(107, 22);
			this.Text_Integer.TabIndex = 15;
			// 
			// Text_Real
			// 
			this.Text_Real.Location = new System.Drawing.Point(705, 46);
			this.Text_Real.Name = "Text_Real";
			this.Text_Real.Size = new System.Drawing.Size(134, 22);
			this.Text_Real.TabIndex = 16;
			// 
			// Check_Sea_En
			// 
			this.Check_Sea_En.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Check_Sea_En.Location = new System.Drawing.Point(202, 197);
			this.Check_Sea_En.Name = "Check_Sea_En";
			this.Check_Sea_En.Size = new System.Drawing.Size(169, 25);
			this.Check_Sea_En.TabIndex = 18;
			this.Check_Sea_En.Text = "Enable";
			this.Check_Sea_En.UseVisualStyleBackColor = true;
			this.Check_Sea_En.CheckStateChanged += new System.EventHandler(this.Check_Sea_En_CheckStateChanged);
			// 
			// Btn_From
			// 
			this.Btn_From.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_From.Location = new System.Drawing.Point(489, 199);
			this.Btn_From.Name = "Btn_From";
			this.Btn_From.Size = new System.Drawing.Size(62, 23);
			this.Btn_From.TabIndex = 65;
			this.Btn_From.Text = "From";
			this.Btn_From.UseVisualStyleBackColor = true;
			this.Btn_From.Click += new System.EventHandler(this.Btn_From_Click);
			// 
			// Btn_To
			// 
			this.Btn_To.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_To.Location = new System.Drawing.Point(741, 200);
			this.Btn_To.Name = "Btn_To";
			this.Btn_To.Size = new System.Drawing.Size(62, 23);
			this.Btn_To.TabIndex = 66;
			this.Btn_To.Text = "To";
			this.Btn_To.UseVisualStyleBackColor = true;
			this.Btn_To.Click += new System.EventHandler(this.Btn_To_Click);
			// 
			// Lab_Date_From
			// 
			this.Lab_Date_From.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Date_From.Location = new System.Drawing.Point(552, 202);
			this.Lab_Date_From.Name = "Lab_Date_From";
			this.Lab_Date_From.Size = new System.Drawing.Size(85, 18);
			this.Lab_Date_From.TabIndex = 67;
			this.Lab_Date_From.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Check_Sea_Ev
			// 
			this.Check_Sea_Ev.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Check_Sea_Ev.Location = new System.Drawing.Point(377, 202);
			this.Check_Sea_Ev.Name = "Check_Sea_Ev";
			this.Check_Sea_Ev.Size = new System.Drawing.Size(104, 19);
			this.Check_Sea_Ev.TabIndex = 98;
			this.Check_Sea_Ev.Text = "Every year";
			this.Check_Sea_Ev.CheckStateChanged += new System.EventHandler(this.Check_Sea_Ev_CheckStateChanged);
			// 
			// Btn_Back
			// 
			this.Btn_Back.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_Back.Location = new System.Drawing.Point(0, 0);
			this.Btn_Back.Name = "Btn_Back";
			this.Btn_Back.Size = new System.Drawing.Size(94, 39);
			this.Btn_Back.TabIndex = 118;
			this.Btn_Back.Text = "Back";
			this.Btn_Back.UseVisualStyleBackColor = true;
			this.Btn_Back.Visible = false;
			this.Btn_Back.Click += new System.EventHandler(this.Btn_Back_Click);
			// 
			// Check_Day_En
			// 
			this.Check_Day_En.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Check_Day_En.Location = new System.Drawing.Point(202, 407);
			this.Check_Day_En.Name = "Check_Day_En";
			this.Check_Day_En.Size = new System.Drawing.Size(169, 25);
			this.Check_Day_En.TabIndex = 23;
			this.Check_Day_En.Text = "Enable";
			this.Check_Day_En.UseVisualStyleBackColor = true;
			this.Check_Day_En.CheckStateChanged += new System.EventHandler(this.Check_Day_En_CheckStateChanged);
			// 
			// Btn_Date
			// 
			this.Btn_Date.Location = new System.Drawing.Point(328, 439);
			this.Btn_Date.Name = "Btn_Date";
			this.Btn_Date.Size = new System.Drawing.Size(106, 33);
			this.Btn_Date.TabIndex = 84;
			this.Btn_Date.Text = "Date Setting";
			this.Btn_Date.UseVisualStyleBackColor = true;
			this.Btn_Date.Visible = false;
			this.Btn_Date.Click += new System.EventHandler(this.Btn_Date_Click);
			// 
			// Check_Sat
			// 
			this.Check_Sat.Location = new System.Drawing.Point(286, 639);
			this.Check_Sat.Name = "Check_Sat";
			this.Check_Sat.Size = new System.Drawing.Size(81, 18);
			this.Check_Sat.TabIndex = 29;
			this.Check_Sat.Text = "Saturday";
			this.Check_Sat.UseVisualStyleBackColor = true;
			// 
			// Check_Fri
			// 
			this.Check_Fri.Location = new System.Drawing.Point(286, 615);
			this.Check_Fri.Name = "Check_Fri";
			this.Check_Fri.Size = new System.Drawing.Size(72, 18);
			this.Check_Fri.TabIndex = 28;
			this.Check_Fri.Text = "Friday";
			this.Check_Fri.UseVisualStyleBackColor = true;
			// 
			// Check_Thu
			// 
			this.Check_Thu.Location = new System.Drawing.Point(286, 591);
			this.Check_Thu.Name = "Check_Thu";
			this.Check_Thu.Size = new System.Drawing.Size(85, 18);
			this.Check_Thu.TabIndex = 27;
			this.Check_Thu.Text = "Thursday";
			this.Check_Thu.UseVisualStyleBackColor = true;
			// 
			// Check_Wed
			// 
			this.Check_Wed.Location = new System.Drawing.Point(286, 567);
			this.Check_Wed.Name = "Check_Wed";
			this.Check_Wed.Size = new System.Drawing.Size(98, 18);
			this.Check_Wed.TabIndex = 26;
			this.Check_Wed.Text = "Wednesday";
			this.Check_Wed.UseVisualStyleBackColor = true;
			// 
			// Check_Tue
			// 
			this.Check_Tue.Location = new System.Drawing.Point(286, 543);
			this.Check_Tue.Name = "Check_Tue";
			this.Check_Tue.Size = new System.Drawing.Size(75, 18);
			this.Check_Tue.TabIndex = 25;
			this.Check_Tue.Text = "Tuesday";
			this.Check_Tue.UseVisualStyleBackColor = true;
			// 
			// Check_Mon
			// 
			this.Check_Mon.Location = new System.Drawing.Point(286, 519);
			this.Check_Mon.Name = "Check_Mon";
			this.Check_Mon.Size = new System.Drawing.Size(88, 18);
			this.Check_Mon.TabIndex = 24;
			this.Check_Mon.Text = "Monday";
			this.Check_Mon.UseVisualStyleBackColor = true;
			// 
			// Check_Sun
			// 
			this.Check_Sun.Location = new System.Drawing.Point(286, 495);
			this.Check_Sun.Name = "Check_Sun";
			this.Check_Sun.Size = new System.Drawing.Size(79, 18);
			this.Check_Sun.TabIndex = 30;
			this.Check_Sun.Text = "Sunday";
			this.Check_Sun.UseVisualStyleBackColor = true;
			// 
			// Cbo_Sch
			// 
			this.Cbo_Sch.Location = new System.Drawing.Point(341, 463);
			this.Cbo_Sch.Name = "Cbo_Sch";
			this.Cbo_Sch.Size = new System.Drawing.Size(123, 20);
			this.Cbo_Sch.TabIndex = 160;
			this.Cbo_Sch.SelectedIndexChanged += new System.EventHandler(this.Cbo_Sch_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label1.Location = new System.Drawing.Point(285, 463);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 19);
			this.label1.TabIndex = 167;
			this.label1.Text = "Apply";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// Btn_SendFile
			// 
			this.Btn_SendFile.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_SendFile.Location = new System.Drawing.Point(100, 0);
			this.Btn_SendFile.Name = "Btn_SendFile";
			this.Btn_SendFile.Size = new System.Drawing.Size(114, 39);
			this.Btn_SendFile.TabIndex = 170;
			this.Btn_SendFile.Text = "Send to Controller";
			this.Btn_SendFile.UseVisualStyleBackColor = true;
			this.Btn_SendFile.Click += new System.EventHandler(this.Btn_SendFile_Click);
			// 
			// Btn_GetFile
			// 
			this.Btn_GetFile.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_GetFile.Location = new System.Drawing.Point(657, 0);
			this.Btn_GetFile.Name = "Btn_GetFile";
			this.Btn_GetFile.Size = new System.Drawing.Size(114, 39);
			this.Btn_GetFile.TabIndex = 171;
			this.Btn_GetFile.Text = "Get from Controller";
			this.Btn_GetFile.UseVisualStyleBackColor = true;
			this.Btn_GetFile.Click += new System.EventHandler(this.Btn_GetFile_Click);
			// 
			// Lab_Day
			// 
			this.Lab_Day.AutoSize = true;
			this.Lab_Day.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Day.Location = new System.Drawing.Point(10, 198);
			this.Lab_Day.Name = "Lab_Day";
			this.Lab_Day.Size = new System.Drawing.Size(43, 21);
			this.Lab_Day.TabIndex = 170;
			this.Lab_Day.Text = "Day";
			this.Lab_Day.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Lab_Sea
			// 
			this.Lab_Sea.AutoSize = true;
			this.Lab_Sea.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Sea.Location = new System.Drawing.Point(10, 177);
			this.Lab_Sea.Name = "Lab_Sea";
			this.Lab_Sea.Size = new System.Drawing.Size(39, 21);
			this.Lab_Sea.TabIndex = 173;
			this.Lab_Sea.Text = "Sea";
			this.Lab_Sea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Lab_Date_To
			// 
			this.Lab_Date_To.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Date_To.Location = new System.Drawing.Point(804, 203);
			this.Lab_Date_To.Name = "Lab_Date_To";
			this.Lab_Date_To.Size = new System.Drawing.Size(85, 18);
			this.Lab_Date_To.TabIndex = 68;
			this.Lab_Date_To.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Lab_Sch
			// 
			this.Lab_Sch.AutoSize = true;
			this.Lab_Sch.Font = new System.Drawing.Font("PMingLiU", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Sch.Location = new System.Drawing.Point(10, 156);
			this.Lab_Sch.Name = "Lab_Sch";
			this.Lab_Sch.Size = new System.Drawing.Size(38, 21);
			this.Lab_Sch.TabIndex = 173;
			this.Lab_Sch.Text = "Tar";
			this.Lab_Sch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Btn_New
			// 
			this.Btn_New.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Btn_New.Location = new System.Drawing.Point(0, 0);
			this.Btn_New.Name = "Btn_New";
			this.Btn_New.Size = new System.Drawing.Size(108, 39);
			this.Btn_New.TabIndex = 3;
			this.Btn_New.Text = "New";
			this.Btn_New.UseVisualStyleBackColor = true;
			this.Btn_New.Click += new System.EventHandler(this.Btn_New_Click);
			// 
			// Lab_Always
			// 
			this.Lab_Always.AutoSize = true;
			this.Lab_Always.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Always.Location = new System.Drawing.Point(643, 203);
			this.Lab_Always.Name = "Lab_Always";
			this.Lab_Always.Size = new System.Drawing.Size(55, 16);
			this.Lab_Always.TabIndex = 175;
			this.Lab_Always.Text = "Always";
			// 
			// Btn_PAC_Time
			// 
			this.Btn_PAC_Time.Location = new System.Drawing.Point(377, 0);
			this.Btn_PAC_Time.Name = "Btn_PAC_Time";
			this.Btn_PAC_Time.Size = new System.Drawing.Size(166, 39);
			this.Btn_PAC_Time.TabIndex = 176;
			this.Btn_PAC_Time.Text = "Controller time synchronization";
			this.Btn_PAC_Time.UseVisualStyleBackColor = true;
			this.Btn_PAC_Time.Click += new System.EventHandler(this.Btn_PAC_Time_Click);
			// 
			// Btn_Sch1
			// 
			this.Btn_Sch1.Location = new System.Drawing.Point(687, 404);
			this.Btn_Sch1.Name = "Btn_Sch1";
			this.Btn_Sch1.Size = new System.Drawing.Size(116, 38);
			this.Btn_Sch1.TabIndex = 177;
			this.Btn_Sch1.Text = "Schedule 1";
			this.Btn_Sch1.UseVisualStyleBackColor = true;
			// 
			// Btn_Sch2
			// 
			this.Btn_Sch2.Location = new System.Drawing.Point(687, 463);
			this.Btn_Sch2.Name = "Btn_Sch2";
			this.Btn_Sch2.Size = new System.Drawing.Size(116, 38);
			this.Btn_Sch2.TabIndex = 178;
			this.Btn_Sch2.Text = "Schedule 2";
			this.Btn_Sch2.UseVisualStyleBackColor = true;
			// 
			// Btn_Sch3
			// 
			this.Btn_Sch3.Location = new System.Drawing.Point(687, 521);
			this.Btn_Sch3.Name = "Btn_Sch3";
			this.Btn_Sch3.Size = new System.Drawing.Size(116, 38);
			this.Btn_Sch3.TabIndex = 179;
			this.Btn_Sch3.Text = "Schedule 3";
			this.Btn_Sch3.UseVisualStyleBackColor = true;
			// 
			// Btn_Sch4
			// 
			this.Btn_Sch4.Location = new System.Drawing.Point(687, 579);
			this.Btn_Sch4.Name = "Btn_Sch4";
			this.Btn_Sch4.Size = new System.Drawing.Size(116, 38);
			this.Btn_Sch4.TabIndex = 180;
			this.Btn_Sch4.Text = "Schedule 4";
			this.Btn_Sch4.UseVisualStyleBackColor = true;
			// 
			// Btn_Sch5
			// 
			this.Btn_Sch5.Location = new System.Drawing.Point(687, 637);
			this.Btn_Sch5.Name = "Btn_Sch5";
			this.Btn_Sch5.Size = new System.Drawing.Size(116, 38);
			this.Btn_Sch5.TabIndex = 181;
			this.Btn_Sch5.Text = "Schedule 5";
			this.Btn_Sch5.UseVisualStyleBackColor = true;
			// 
			// Btn_Help
			// 
			this.Btn_Help.Location = new System.Drawing.Point(856, 0);
			this.Btn_Help.Name = "Btn_Help";
			this.Btn_Help.Size = new System.Drawing.Size(85, 39);
			this.Btn_Help.TabIndex = 182;
			this.Btn_Help.Text = "Help-about";
			this.Btn_Help.UseVisualStyleBackColor = true;
			this.Btn_Help.Click += new System.EventHandler(this.Btn_Help_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Menu;
			this.ClientSize = new System.Drawing.Size(944, 682);
			this.Controls.Add(this.Btn_Help);
			this.Controls.Add(this.Btn_Sch5);
			this.Controls.Add(this.Btn_Sch4);
			this.Controls.Add(this.Btn_Sch3);
			this.Controls.Add(this.Btn_Sch2);
			this.Controls.Add(this.Btn_Sch1);
			this.Controls.Add(this.Btn_PAC_Time);
			this.Controls.Add(this.Check_Day_En);
			this.Controls.Add(this.Btn_Date);
			this.Controls.Add(this.Check_Sun);
			this.Controls.Add(this.Check_Mon);
			this.Controls.Add(this.Lab_Always);
			this.Controls.Add(this.Check_Tue);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Lab_Day);
			this.Controls.Add(this.Cbo_Sch);
			this.Controls.Add(this.Check_Sat);
			this.Controls.Add(this.Check_Wed);
			this.Controls.Add(this.Check_Fri);
			this.Controls.Add(this.Lab_Sea);
			this.Controls.Add(this.Check_Thu);
			this.Controls.Add(this.Btn_From);
			this.Controls.Add(this.Btn_New);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.Btn_To);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.Lab_Sch);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.Check_Sea_En);
			this.Controls.Add(this.Lab_Date_From);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.Btn_GetFile);
			this.Controls.Add(this.Lab_Date_To);
			this.Controls.Add(this.Cbo_Dv);
			this.Controls.Add(this.Btn_SendFile);
			this.Controls.Add(this.Text_Integer);
			this.Controls.Add(this.Check_Sea_Ev);
			this.Controls.Add(this.Check_Sch_En);
			this.Controls.Add(this.Text_Real);
			this.Controls.Add(this.Btn_Load);
			this.Controls.Add(this.Btn_Back);
			this.Controls.Add(this.Text_Title);
			this.Controls.Add(this.Btn_Save);
			this.Controls.Add(this.Lab_Title);
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Schedule-Control Utility";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
