/*
 * Dialog for editing up to 50 special dates of the current schedule and season, each with an
 * enable flag and one of five period settings. The constructor fills a working Special_Day
 * (for_return) and a list box whose rows each start with a two-digit, 1-based slot number, which
 * every handler reads back to find the slot behind a row. Each edit (add through the calendar,
 * change a date, toggle enable, pick a period setting, delete, clear) changes for_return and the
 * counters DateCount, En_Dis and Sch_Day_Num. List_Modify then redraws the rows in the current
 * sort order from index arrays built by SortByDate, and SelectExistedDate reselects the edited
 * slot. Two flags keep handlers from reacting to changes the code makes itself. Save ends with
 * DialogResult.Yes and Exit with DialogResult.No.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Schedule_in_PC
{
	public class Holiday3 : System.Windows.Forms.Form
	{
		/// <summary>
		/// From and To bound the dates the calendar offers when the current season is not 0; with
		/// Every_Year only their month and day are used, rebuilt on one year in Btn_ShowDate_Click.
		/// </summary>
		DateTime From = DateTime.Today;
		DateTime To = DateTime.Today;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label Lab_Title;
		private System.Windows.Forms.Button Btn_Save;
		private System.Windows.Forms.Button Btn_Clear;
		private System.Windows.Forms.Button Btn_Exit;
		private System.Windows.Forms.Label Lab_Date_From;
		private System.Windows.Forms.Label Lab_Date_To;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ListBox List_DayList;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button Btn_Delete;
		private System.Windows.Forms.Button Btn_ShowDate;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button Btn_SortByDate;
		private System.Windows.Forms.Button Btn_SortBySchedule;
		private System.Windows.Forms.Button Btn_Add;
		private System.Windows.Forms.Button Btn_SortByNo;
		private System.Windows.Forms.Button Btn_SortByEnable;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Size of the slot arrays in for_return that this form indexes, and the cap Btn_Add_Click
		/// enforces; the two-digit row numbers (01 to 50) depend on it staying below 100.
		/// </summary>
		private const int MaxDateNum = 50;
		/// <summary>
		/// When false, the checkBox1 and comboBox1 handlers ignore changes, so filling those
		/// controls from a selected row does not count as a user edit and shift the counters.
		/// </summary>
		private bool can_trigger = true;
		/// <summary>
		/// Cleared while List_Modify rewrites rows in Enable and Schedule_No order, so selection
		/// events raised by replacing items return early instead of reloading the editors.
		/// </summary>
		private bool list_can_trigger = true;
		/// <summary>
		/// Working set of special days that all edits go to; slots 0 to DateCount-1 are in use
		/// (m_bDate_modified true) and stay packed from slot 0, since loading and clearing stop at
		/// the first unused slot and deleting shifts later slots down.
		/// </summary>
		public Special_Day for_return;
		/// <summary>
		/// One array per period setting (0 to 4), sized from Sch_Day_Num and filled by SortByDate
		/// for Schedule_No order; iitemp holds slot numbers and ddtemp their dates.
		/// </summary>
		private DateTime[][] ddtemp = new DateTime[5][];
		private int[][] iitemp = new int[5][];
		/// <summary>
		/// True when the constructor's WithYear was false; dates are then shown without a year and
		/// sorted with the _No_Year helpers.
		/// </summary>
		private bool Every_Year;
		/// <summary>
		/// En_Dis[0] counts enabled dates and En_Dis[1] disabled ones; SortByDate sizes its Enable
		/// arrays from them, so every change to a check flag must adjust them.
		/// </summary>
		private int[] En_Dis = new int[2];
		/// <summary>
		/// ListIndex is the selected row; DateIndex is the slot shown in that row, which differs
		/// from the row once the list is sorted.
		/// </summary>
		private int ListIndex;
		private int DateIndex;
		/// <summary>
		/// Date picked for a new slot; the default DateTime means nothing was picked, so it is
		/// reset after each add.
		/// </summary>
		private DateTime Date_To_Add;
		private SortMode g_sortmode;
		/// <summary>
		/// Number of slots in use; List_Modify recounts it from m_bDate_modified.
		/// </summary>
		private int DateCount;
		/// <summary>
		/// Slot-order arrays built by SortByDate: itemp for Date order and the enabled part of
		/// Enable order, itemp2 for the disabled part.
		/// </summary>
		private DateTime []dtemp, dtemp2;
		private int []itemp, itemp2;
		/// <summary>
		/// Sch_Day_Num[p] is the number of used slots on period setting p.
		/// </summary>
		private int[] Sch_Day_Num;
		private int sch, sea, day;

		public Holiday3()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds the editing state from SD. For example, SD with three used slots, two of them
		/// enabled, on period settings 0, 2 and 2 gives DateCount 3, En_Dis {2, 1}, Sch_Day_Num {1,
		/// 0, 2, 0, 0} and three rows in slot order.
		/// </summary>
		public Holiday3(bool WithYear, DateTime From, DateTime To, Special_Day SD)
		{
			InitializeComponent();
			this.AutoScroll = false;

			this.List_DayList.SelectedIndexChanged += new System.EventHandler(List_DayList_SelectedIndexChanged);
			this.Location = new System.Drawing.Point ((Form1._Width - this.Width) / 2 + Form1._X, (Form1._Height - this.Height) / 2 + Form1._Y);

			this.From = From;
			this.To = To;
			this.Every_Year = !WithYear;

			this.Lab_Title.Text = Form1.schedule[Form1.Cur_Schedule].name + " > " + Target.m_Season_name[Form1.Cur_Season] + " > " + Target.m_Day_name[3];
			this.Lab_Title.BackColor = System.Drawing.Color.CadetBlue;
			this.Lab_Title.ForeColor = System.Drawing.Color.White;
			this.Lab_Date_From.ForeColor = this.Lab_Date_To.ForeColor = this.label5.ForeColor = this.label1.ForeColor = System.Drawing.Color.Red;
			this.Text = "Setting";

			// Season 0 has no date range: the range labels are hidden and label5 spans the title
			// width showing "Always"; the calendar is then opened without bounds.
			if (Form1.Cur_Season != 0)
			{
				this.Lab_Date_From.Visible = true;
				this.Lab_Date_To.Visible = true;
				this.label5.Visible = true;
				this.Lab_Date_From.Text = Form1.Date_Proc (From, WithYear);
				this.Lab_Date_To.Text = Form1.Date_Proc (To, WithYear);
				this.label1.Visible = Every_Year;
			}
			else
			{
				this.Lab_Date_From.Visible = false;
				this.Lab_Date_To.Visible = false;
				this.label1.Visible = false;
				this.label5.Location = new System.Drawing.Point (0, this.label5.Location.Y);
				this.label5.Size = new System.Drawing.Size (this.Lab_Title.Width, this.label5.Size.Height);
				this.label5.Text = "Always";
				this.label5.ForeColor = System.Drawing.Color.Red;
			}
			
			// The five combo entries follow period setting indexes 0 to 4, so SelectedIndex is
			// stored directly as m_iPS; " *" marks settings whose m_bUsed is set for this season,
			// and List_text copies that text into rows.
			for (int i = 0; i < 5; ++ i)
			{
				this.comboBox1.Items.Add (Target.m_PeriodSetting_name[i] + (Form1.schedule[Form1.Cur_Schedule].m_Season[Form1.Cur_Season].m_PS[i].m_bUsed ? " *" : ""));
			}

			this.comboBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler ( Form1.Cbo_KeyPress_Handled );
			this.comboBox1.Click += new System.EventHandler (this._Click);
			this.comboBox1.Click -= new System.EventHandler (this._Click);

			sch = Form1.Cur_Schedule;
			sea = Form1.Cur_Season;
			day = Form1.Cur_Day;

			// All later edits go to for_return, filled from SD by Special_Day.copy, and the list
			// starts in slot order.
			for_return = new Special_Day ();
			Special_Day.copy (ref for_return, SD);
			g_sortmode = SortMode.No;

			Sch_Day_Num = new int[5];

			// Loading stops at the first slot whose m_bDate_modified is false, so only the packed
			// run from slot 0 is shown; each loaded slot adds to DateCount, to its period
			// setting's count and, if checked, to the enabled count.
			for (int i = 0; i < MaxDateNum; ++ i)
			{
				if (!for_return.m_bDate_modified[i])
					break;
				++ this.DateCount;
				++Sch_Day_Num[for_return.m_iPS[i]];
				this.List_DayList.Items.Add (List_text (i));
				if (for_return.m_bCheck_Date[i])
					++ this.En_Dis[0];
			}

			// The disabled count is derived as the used slots that were not counted as enabled.
			this.En_Dis [1] = this.DateCount - this.En_Dis [0];
			this.Date_To_Add = new DateTime ();

			// The four sort buttons share one handler, which tells them apart by reference.
			this.Btn_SortByNo.Click += new EventHandler (this.Btn_Sort_Click);
			this.Btn_SortByEnable.Click += new EventHandler (this.Btn_Sort_Click);
			this.Btn_SortByDate.Click += new EventHandler (this.Btn_Sort_Click);
			this.Btn_SortBySchedule.Click += new EventHandler (this.Btn_Sort_Click);

			System.Drawing.Rectangle resolution = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

			this.Location = new System.Drawing.Point ((resolution.Width - this.Width) / 2, (resolution.Height - this.Height) / 2);   // 移動視窗到中央

			// No row is selected yet, so the editors for a single date start disabled until a row
			// is chosen.
			if (this.List_DayList.SelectedItem == null)
				this.Btn_Delete.Enabled = this.checkBox1.Enabled = this.comboBox1.Enabled = this.Btn_ShowDate.Enabled = false;

			// A monospace font keeps the space-padded columns built by List_text aligned.
			this.List_DayList.Font = new System.Drawing.Font (System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Regular);

			// Equal minimum and maximum sizes keep the fixed layout from being resized.
			this.MinimumSize = this.Size;
			this.MaximumSize = this.Size;

		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Designer layout: places the controls and wires the save, clear, exit, delete, show-date,
		/// add, check box and combo handlers; the list and sort-button handlers are attached in the
		/// constructor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.Lab_Title = new System.Windows.Forms.Label ();
			this.Btn_Save = new System.Windows.Forms.Button ();
			this.Btn_Clear = new System.Windows.Forms.Button ();
			this.Btn_Exit = new System.Windows.Forms.Button ();
			this.Lab_Date_From = new System.Windows.Forms.Label ();
			this.Lab_Date_To = new System.Windows.Forms.Label ();
			this.label5 = new System.Windows.Forms.Label ();
			this.List_DayList = new System.Windows.Forms.ListBox ();
			this.comboBox1 = new System.Windows.Forms.ComboBox ();
			this.textBox1 = new System.Windows.Forms.TextBox ();
			this.label4 = new System.Windows.Forms.Label ();
			this.Btn_Delete = new System.Windows.Forms.Button ();
			this.Btn_ShowDate = new System.Windows.Forms.Button ();
			this.checkBox1 = new System.Windows.Forms.CheckBox ();
			this.Btn_SortByDate = new System.Windows.Forms.Button ();
			this.Btn_SortBySchedule = new System.Windows.Forms.Button ();
			this.Btn_Add = new System.Windows.Forms.Button ();
			this.Btn_SortByNo = new System.Windows.Forms.Button ();
			this.Btn_SortByEnable = new System.Windows.Forms.Button ();
			this.label1 = new System.Windows.Forms.Label ();
			this.SuspendLayout ();
			// 
			// Lab_Title
			// 
			this.Lab_Title.Font = new System.Drawing.Font ("Tahoma", 12F);
			this.Lab_Title.Location = new System.Drawing.Point (0, 0);
			this.Lab_Title.Name = "Lab_Title";
			this.Lab_Title.Size = new System.Drawing.Size (654, 24);
			this.Lab_Title.TabIndex = 73;
			this.Lab_Title.Text = "Holiday 3:";
			this.Lab_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Btn_Save
			// 
			this.Btn_Save.Location = new System.Drawing.Point (4, 432);
			this.Btn_Save.Name = "Btn_Save";
			this.Btn_Save.Size = new System.Drawing.Size (101, 34);
			this.Btn_Save.TabIndex = 33;
			this.Btn_Save.Text = "Save Setting";
			this.Btn_Save.Click += new System.EventHandler (this.Btn_Save_Click);
			// 
			// Btn_Clear
			// 
			this.Btn_Clear.Location = new System.Drawing.Point (283, 432);
			this.Btn_Clear.Name = "Btn_Clear";
			this.Btn_Clear.Size = new System.Drawing.Size (101, 34);
			this.Btn_Clear.TabIndex = 41;
			this.Btn_Clear.Text = "Clear all";
			this.Btn_Clear.Click += new System.EventHandler (this.Btn_Clear_Click);
			// 
			// Btn_Exit
			// 
			this.Btn_Exit.Location = new System.Drawing.Point (541, 432);
			this.Btn_Exit.Name = "Btn_Exit";
			this.Btn_Exit.Size = new System.Drawing.Size (101, 34);
			this.Btn_Exit.TabIndex = 42;
			this.Btn_Exit.Text = "Exit";
			this.Btn_Exit.Click += new System.EventHandler (this.Btn_Exit_Click);
			// 
			// Lab_Date_From
			// 
			this.Lab_Date_From.Font = new System.Drawing.Font ("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Date_From.Location = new System.Drawing.Point (222, 24);
			this.Lab_Date_From.Name = "Lab_Date_From";
			this.Lab_Date_From.Size = new System.Drawing.Size (85, 18);
			this.Lab_Date_From.TabIndex = 72;
			this.Lab_Date_From.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Lab_Date_To
			// 
			this.Lab_Date_To.Font = new System.Drawing.Font ("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.Lab_Date_To.Location = new System.Drawing.Point (340, 24);
			this.Lab_Date_To.Name = "Lab_Date_To";
			this.Lab_Date_To.Size = new System.Drawing.Size (85, 18);
			this.Lab_Date_To.TabIndex = 71;
			this.Lab_Date_To.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font ("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label5.Location = new System.Drawing.Point (313, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size (21, 18);
			this.label5.TabIndex = 70;
			this.label5.Text = "~";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// List_DayList
			// 
			this.List_DayList.ItemHeight = 12;
			this.List_DayList.Location = new System.Drawing.Point (0, 74);
			this.List_DayList.Name = "List_DayList";
			this.List_DayList.Size = new System.Drawing.Size (515, 268);
			this.List_DayList.TabIndex = 45;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point (327, 366);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size (109, 20);
			this.comboBox1.TabIndex = 46;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler (this.comboBox1_SelectedIndexChanged);
			// 
			// textBox1
			// 
			this.textBox1.Enabled = false;
			// textBox1 cannot be edited by the user; it holds the selected slot's 1-based number,
			// which Btn_ShowDate_Click reads to know which slot to change.
			this.textBox1.Location = new System.Drawing.Point (0, 364);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size (32, 22);
			this.textBox1.TabIndex = 47;
			this.textBox1.Text = "1";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point (325, 345);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size (111, 18);
			this.label4.TabIndex = 61;
			this.label4.Text = "Apply";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Btn_Delete
			// 
			this.Btn_Delete.Location = new System.Drawing.Point (521, 136);
			this.Btn_Delete.Name = "Btn_Delete";
			this.Btn_Delete.Size = new System.Drawing.Size (121, 39);
			this.Btn_Delete.TabIndex = 51;
			this.Btn_Delete.Text = "Delete";
			this.Btn_Delete.Click += new System.EventHandler (this.Btn_Delete_Click);
			// 
			// Btn_ShowDate
			// 
			this.Btn_ShowDate.Location = new System.Drawing.Point (151, 357);
			this.Btn_ShowDate.Name = "Btn_ShowDate";
			this.Btn_ShowDate.Size = new System.Drawing.Size (109, 33);
			this.Btn_ShowDate.TabIndex = 52;
			// Replaced by the selected slot's date whenever a row is loaded.
			this.Btn_ShowDate.Text = "Null";
			this.Btn_ShowDate.Click += new System.EventHandler (this.Btn_ShowDate_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point (66, 365);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size (58, 23);
			this.checkBox1.TabIndex = 60;
			this.checkBox1.Text = "Enable";
			this.checkBox1.CheckStateChanged += new System.EventHandler (this.checkBox1_CheckStateChanged);
			// 
			// Btn_SortByDate
			// 
			this.Btn_SortByDate.Location = new System.Drawing.Point (174, 45);
			this.Btn_SortByDate.Name = "Btn_SortByDate";
			this.Btn_SortByDate.Size = new System.Drawing.Size (81, 26);
			this.Btn_SortByDate.TabIndex = 61;
			this.Btn_SortByDate.Text = "^";
			// 
			// Btn_SortBySchedule
			// 
			this.Btn_SortBySchedule.Location = new System.Drawing.Point (342, 45);
			this.Btn_SortBySchedule.Name = "Btn_SortBySchedule";
			this.Btn_SortBySchedule.Size = new System.Drawing.Size (71, 26);
			this.Btn_SortBySchedule.TabIndex = 62;
			this.Btn_SortBySchedule.Text = "^";
			// 
			// Btn_Add
			// 
			this.Btn_Add.Location = new System.Drawing.Point (521, 74);
			this.Btn_Add.Name = "Btn_Add";
			this.Btn_Add.Size = new System.Drawing.Size (121, 39);
			this.Btn_Add.TabIndex = 64;
			this.Btn_Add.Text = "Add a new date";
			this.Btn_Add.Click += new System.EventHandler (this.Btn_Add_Click);
			// 
			// Btn_SortByNo
			// 
			this.Btn_SortByNo.Location = new System.Drawing.Point (0, 45);
			this.Btn_SortByNo.Name = "Btn_SortByNo";
			this.Btn_SortByNo.Size = new System.Drawing.Size (26, 26);
			this.Btn_SortByNo.TabIndex = 67;
			this.Btn_SortByNo.Text = "^";
			// 
			// Btn_SortByEnable
			// 
			this.Btn_SortByEnable.Location = new System.Drawing.Point (79, 45);
			this.Btn_SortByEnable.Name = "Btn_SortByEnable";
			this.Btn_SortByEnable.Size = new System.Drawing.Size (36, 26);
			this.Btn_SortByEnable.TabIndex = 68;
			this.Btn_SortByEnable.Text = "^";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font ("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label1.Location = new System.Drawing.Point (113, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (88, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "Every year :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Holiday3
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size (654, 480);
			this.ControlBox = false;
			this.Controls.Add (this.textBox1);
			this.Controls.Add (this.label1);
			this.Controls.Add (this.Btn_ShowDate);
			this.Controls.Add (this.checkBox1);
			this.Controls.Add (this.comboBox1);
			this.Controls.Add (this.Btn_Add);
			this.Controls.Add (this.Btn_SortByEnable);
			this.Controls.Add (this.label4);
			this.Controls.Add (this.Btn_SortByNo);
			this.Controls.Add (this.Btn_Delete);
			this.Controls.Add (this.Btn_SortBySchedule);
			this.Controls.Add (this.Btn_SortByDate);
			this.Controls.Add (this.List_DayList);
			this.Controls.Add (this.label5);
			this.Controls.Add (this.Lab_Date_To);
			this.Controls.Add (this.Lab_Date_From);
			this.Controls.Add (this.Btn_Exit);
			this.Controls.Add (this.Btn_Clear);
			this.Controls.Add (this.Btn_Save);
			this.Controls.Add (this.Lab_Title);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Holiday3";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Holiday3";
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		/// <summary>
		/// Loads the selected row into the editors. Example: row text starting "03." gives No 3, so
		/// DateIndex 2 and textBox1 "3", and the date, period setting and check box all come from
		/// slot 2.
		/// </summary>
		private void List_DayList_SelectedIndexChanged (object sender, EventArgs e)
		{
			// Clearing the list or deleting its last row leaves nothing selected, which disables
			// the editors.
			if (this.List_DayList.SelectedItem == null)
			{
				this.Btn_Delete.Enabled = this.checkBox1.Enabled = this.comboBox1.Enabled = this.Btn_ShowDate.Enabled = false;
				return;
			}
			if (!list_can_trigger)
				return;

			// Setting comboBox1 and checkBox1 below would otherwise run their handlers and move
			// counts for a change the user did not make.
			can_trigger = false;
			this.Btn_Delete.Enabled = this.checkBox1.Enabled = this.comboBox1.Enabled = this.Btn_ShowDate.Enabled = true;

			string ListText = (string) this.List_DayList.SelectedItem;
			// The first two characters are the zero-padded slot number written by List_text.
			char[] number = new char[2] {ListText[0], ListText[1]};
			string index = new string (number);
			int No = Convert.ToInt32 (index);

			this.ListIndex = this.List_DayList.SelectedIndex;
			this.DateIndex = No - 1;
			this.textBox1.Text = Convert.ToString (No);
			this.Btn_ShowDate.Text =  Form1.Date_Proc (for_return.m_Date[this.DateIndex], !this.Every_Year);
			this.comboBox1.SelectedIndex = for_return.m_iPS[this.DateIndex];
			this.checkBox1.Checked = for_return.m_bCheck_Date[this.DateIndex];

			can_trigger = true;
		}

		/// <summary>
		/// Redraws every row in the given order without changing slot data. DateCount is recounted
		/// first because Add and Delete change the used slots; each branch overwrites existing
		/// rows, so the row count must already equal DateCount.
		/// </summary>
		private void List_Modify (SortMode mode)
		{
			// modify DateCount
			DateCount = 0;
			for (int i = 0; i < MaxDateNum; ++ i)
				if (for_return.m_bDate_modified[i])
					++ DateCount;

			switch (mode)
			{
				// Slot order: row i shows slot i.
				case SortMode.No:
					for (int i = 0; i < DateCount; ++i)
					{
						this.List_DayList.Items[i] = List_text (i);
					}
					break;
				// Enabled slots first, then disabled ones, each part in the order SortByDate
				// leaves in itemp and itemp2.
				case SortMode.Enable:
					this.SortByDate ();
					this.list_can_trigger = false;

					int index = 0;
					for (int i = 0; i < itemp.Length; ++i)
					{
						this.List_DayList.Items[index++] = List_text (itemp[i]);
					}
					for (int i = 0; i < itemp2.Length; ++ i)
					{
						this.List_DayList.Items[index++] = List_text (itemp2[i]);
					}

					this.list_can_trigger = true;
					break;
				// Rows follow itemp, which SortByDate builds over all used slots.
				case SortMode.Date:
					this.SortByDate ();
					for (int i = 0; i < itemp.Length; ++ i)
					{
						this.List_DayList.Items[i] = List_text (itemp[i]);
					}
					break;
				// Grouped by period setting 0 to 4, each group in the order SortByDate leaves in
				// iitemp. Example: period settings {2, 0, 2} for slots 0 to 2 put slot 1 first,
				// then slots 0 and 2 in the order Form1.Date_Selection_Sort gives them.
				case SortMode.Schedule_No:
					this.SortByDate ();
					index = 0;
					this.list_can_trigger = false;

					for (int p = 0; p < 5; ++ p)
					{
						for (int i = 0; i < iitemp[p].Length; ++ i)
						{
							this.List_DayList.Items[index++] = List_text (iitemp[p][i]);
						}
					}
					this.list_can_trigger = true;
					break;
			}
		}
		#region Button Handler
		/// <summary>
		/// Save: answering Yes sets DialogResult.Yes and closes the form, leaving the edits in
		/// for_return.
		/// </summary>
		private void Btn_Save_Click (object sender, System.EventArgs e)
		{	// Save
			string message = "Are you sure to save setting ?";
			string caption = "Save";
			DialogResult Q = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if (Q == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.Yes;
				this.Close();
			}
		}

		/// <summary>
		/// Clear: answering Yes marks the packed used slots unused, resets their period setting and
		/// check flag and zeroes every counter; stored dates stay in the slots but are no longer
		/// shown.
		/// </summary>
		private void Btn_Clear_Click (object sender, System.EventArgs e)
		{	// Clear
			string message = "Are you sure to clear all dates ?";
			string caption = "Warning";
			DialogResult Q = MessageBox.Show (message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			if (Q == DialogResult.Yes)
			{
				// Stops at the first unused slot, relying on the packed layout.
				for (int i = 0; i < MaxDateNum; ++ i)
				{
					if (!for_return.m_bDate_modified[i])
						break;
					for_return.m_bDate_modified[i] = false;
					for_return.m_iPS[i] = 0;
					for_return.m_bCheck_Date[i] = false;
				}
				this.Btn_Delete.Enabled = this.checkBox1.Enabled = this.comboBox1.Enabled = this.Btn_ShowDate.Enabled = false;
				this.List_DayList.Items.Clear ();
				this.DateCount = 0;
				this.En_Dis[0] = this.En_Dis[1] = 0;
				for (int i = 0; i < 5; ++ i)
					this.Sch_Day_Num[i] = 0;
			}
		}

		/// <summary>
		/// Exit: answering Yes sets DialogResult.No, which ends a form shown with ShowDialog;
		/// for_return is not touched.
		/// </summary>
		private void Btn_Exit_Click (object sender, System.EventArgs e)
		{	// Exit
			string message = "Are you sure to exit without save setting ?";
			string caption = "Exit";
			DialogResult Q = MessageBox.Show (message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if(Q == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.No;
			}
		}
		#endregion

		/// <summary>
		/// This serves both the Show Date button, which edits the slot in textBox1, and Add, which
		/// asks for a date for the next free slot (the current row count). For Add, the picked date
		/// is only stored in Date_To_Add and Btn_Add_Click stores it.
		/// </summary>
		private void Btn_ShowDate_Click (object sender, System.EventArgs e)
		{	// Show Date
			// Index is the target slot: textBox1's 1-based number minus one for the Show Date
			// button, otherwise Items.Count, the next free slot because used slots are packed.
			int Index = 0;
			bool sender_is_ShowDateButton = ((Button)sender).Equals (Btn_ShowDate);
			if (sender_is_ShowDateButton)
				Index = Convert.ToInt32 (this.textBox1.Text) - 1;
			else
				Index = this.List_DayList.Items.Count;

			Calendar calendar;

			// A non-zero season bounds the calendar by From and To; an already used slot also
			// passes its current date to the calendar.
			if (Form1.Cur_Season != 0)
			{
				if (!for_return.m_bDate_modified[Index])
				{
					if (Every_Year)
					{
						// With Every_Year both ends are rebuilt on the earlier of the two years;
						// when Form1.Date_Smaller(To, From, false) returns true, the end is built
						// in minYear + 1 instead, so the range can cross into the following year.
						int minYear = From.Year < To.Year?From.Year:To.Year;
						if (!Form1.Date_Smaller (To, From, false))
							calendar = new Calendar (new DateTime (minYear, From.Month, From.Day), new DateTime (minYear, To.Month, To.Day));
						else
							calendar = new Calendar (new DateTime (minYear, From.Month, From.Day), new DateTime (minYear + 1, To.Month, To.Day));
					}
					else
						calendar = new Calendar (From, To);
				}
				else
				{
					if (Every_Year)
					{
						int minYear = From.Year < To.Year ? From.Year : To.Year;
						if (!Form1.Date_Smaller (To, From, false))
							calendar = new Calendar (new DateTime (minYear, From.Month, From.Day), new DateTime (minYear, To.Month, To.Day), for_return.m_Date[Index]);
						else
							calendar = new Calendar (new DateTime (minYear, From.Month, From.Day), new DateTime (minYear + 1, To.Month, To.Day), for_return.m_Date[Index]);
					}
					else
						calendar = new Calendar (From, To, for_return.m_Date[Index]);
				}
			}
			else
			{
				// Season 0 opens an unbounded calendar, preselecting the stored date when the slot
				// is used.
				if (!for_return.m_bDate_modified[Index])
					calendar = new Calendar ();
				else
					calendar = new Calendar (for_return.m_Date[Index]);
			}

			if (calendar.ShowDialog () == DialogResult.OK)
			{
				// For Add the date is only handed back through Date_To_Add; Btn_Add_Click checks
				// it for duplicates and fills the slot.
				if (!sender_is_ShowDateButton)
				{
					this.Date_To_Add = calendar.for_return;
					calendar.Dispose ();
					return;
				}

				// if the equal date already existed than return
				for (int i = 0; i < MaxDateNum; ++ i)
				{
					if (for_return.m_Date[i] == calendar.for_return && for_return.m_bDate_modified[i])
					{
						MessageBox.Show ("The date [" + Form1.Date_Proc (calendar.for_return, !Every_Year) + "] has already existed.");
						SelectExistedDate (i);
						calendar.Dispose ();
						return;
					}
				}
				// The list is redrawn because a new date can move the row in Date, Enable or
				// Schedule_No order, and the slot is then reselected wherever it lands.
				this.for_return.m_Date[Index] = calendar.for_return;
				Btn_ShowDate.Text = Form1.Date_Proc (calendar.for_return, !Every_Year);
				List_Modify (g_sortmode);
				SelectExistedDate (Index);
			}

			// Also reached when the calendar is cancelled, so the dialog is disposed on every
			// path.
			calendar.Dispose ();
		}

		/// <summary>
		/// Removes the selected slot by shifting later slots down one place, keeping used slots
		/// packed from 0, then drops the last row and redraws the rest.
		/// </summary>
		private void Btn_Delete_Click (object sender, System.EventArgs e)
		{	// Delete
			if (this.List_DayList.Items.Count == 0)
			{
				MessageBox.Show ("Already empty.");
				return;
			}
			if (this.List_DayList.SelectedItem == null)
			{
				MessageBox.Show ("Please choose a date you want to delete.");
				return;
			}
			int selected = this.List_DayList.SelectedIndex;
			// The slot comes from the row's text, because in sorted orders row and slot differ.
			int Index = GetNo ((string) List_DayList.Items[selected]) - 1;

			string message = "Are you sure to delete the date [" + Form1.Date_Proc (this.for_return.m_Date[Index], !this.Every_Year) + "] ?";
			string caption = "Delete";
			DialogResult Q = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			// On No nothing changes; after Yes the period and enable counters are lowered first,
			// while the slot still holds the deleted date's values.
			if (Q != DialogResult.Yes)
				return;

			// which [PS] will be decreased by 1
			--Sch_Day_Num[for_return.m_iPS[Index]];

			// [数量] will be decreased by 1
			if (this.for_return.m_bCheck_Date[Index])
				-- this.En_Dis[0];
			else
				-- this.En_Dis[1];

			// if it is not the last date
			if (Index != this.List_DayList.Items.Count - 1)
			{
				// Each later slot is copied one place down; when the copy reaches the slot of the
				// last row, that slot is marked unused. Example with four slots and Index 1: slot
				// 2 moves to 1, slot 3 moves to 2, and slot 3 is cleared, leaving three packed
				// slots. m_bDate_modified needs no copy since both places are in use.
				for (int i = Index + 1; i < this.List_DayList.Items.Count; ++ i)
				{
					if (this.for_return.m_bDate_modified[i])
					{	// ok , found next date
						{
							this.for_return.m_bCheck_Date[i - 1] = this.for_return.m_bCheck_Date[i];
							this.for_return.m_Date[i - 1] = this.for_return.m_Date[i];
							this.for_return.m_iPS[i - 1] = this.for_return.m_iPS[i];
							if (i == this.List_DayList.Items.Count - 1)
							{	// the date I want to delete is second date to last date
								this.for_return.m_bDate_modified[i] = false;
								break;
							}
							continue;
						}
					}
					else
					{
						// Reaching an unused slot marks the slot before it unused and ends the
						// shift.
						--i;
						this.for_return.m_bDate_modified[i] = false;
						break;
					}
				}
			}
			else
			{
				// modify the last one to false => it will not be record
				this.for_return.m_bDate_modified[Index] = false;
			}
			// remove the last one in ListBox
			this.List_DayList.Items.RemoveAt (this.List_DayList.Items.Count - 1);

			// Modify the List
			List_Modify (g_sortmode);
	
			// Adjust selected index
			if (selected < this.List_DayList.Items.Count - 1)
				this.List_DayList.SelectedIndex = selected;
			else
				this.List_DayList.SelectedIndex = this.List_DayList.Items.Count - 1;
			// Called directly so the editors show the slot now in the selected row, even when the
			// selected index did not change.
			List_DayList_SelectedIndexChanged (null, null);
		}

		/// <summary>
		/// Keeps En_Dis in step with the flag: checking moves one date from the disabled count to
		/// the enabled count, and unchecking moves it back. The list is then redrawn, since Enable
		/// order depends on the flag, and the slot reselected.
		/// </summary>
		private void checkBox1_CheckStateChanged (object sender, System.EventArgs e)
		{
			// can_trigger is false while a row is being loaded, so that load is not counted as an
			// edit.
			if (!can_trigger)
				return;

			if (this.checkBox1.Checked)
			{	// before change number of disable is less than 0, but it will be larger than 0
				++ this.En_Dis[0];

				-- this.En_Dis[1];
			}
			else
			{	// before change number of disable is larger than 0, but it will be less than 0
				-- this.En_Dis[0];

				++ this.En_Dis[1];
			}

			this.for_return.m_bCheck_Date[this.DateIndex] = this.checkBox1.Checked;
			List_Modify (g_sortmode);
			SelectExistedDate (this.DateIndex);
		}

		/// <summary>
		/// Moves one date from its old period setting's count to the new one; the old m_iPS must be
		/// read before it is overwritten. Example: a slot changed from setting 2 to 4 lowers
		/// Sch_Day_Num[2] and raises Sch_Day_Num[4] by one.
		/// </summary>
		private void comboBox1_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			if (!can_trigger)
				return;

			-- Sch_Day_Num[this.for_return.m_iPS[this.DateIndex]];

			++ Sch_Day_Num[this.comboBox1.SelectedIndex];

			this.for_return.m_iPS[this.DateIndex] = this.comboBox1.SelectedIndex;
			List_Modify (g_sortmode);
			SelectExistedDate (this.DateIndex);
		}

		/// <summary>
		/// Opens the calendar through Btn_ShowDate_Click with Btn_Add as sender, so the picked date
		/// is meant for slot Items.Count.
		/// </summary>
		private void Btn_Add_Click (object sender, System.EventArgs e)
		{	// Add
			string message;
			// The 50-slot cap, which also keeps row numbers to two digits.
			if (this.List_DayList.Items.Count == MaxDateNum)
			{
				message = string.Format ("The number of special day has already reached {0},can't add a new date.\nYou could delete some dates unnecessary.", MaxDateNum);
				MessageBox.Show (message);
				return;
			}

			// open calendar
			this.Btn_ShowDate_Click (sender, e);

			// If no change
			if (Date_To_Add == new DateTime ())
				return;

			// if the equal date already existed than return
			for (int i = 0; i < MaxDateNum; ++ i)
			{
				// Date_To_Add is reset on this path too, so a later cancelled calendar is seen as
				// no change.
				if (for_return.m_Date[i] == Date_To_Add && for_return.m_bDate_modified[i])
				{
					MessageBox.Show ("The date [" + Form1.Date_Proc (Date_To_Add, !Every_Year) + "] has already existed.");
					SelectExistedDate (i);
					Date_To_Add = new DateTime ();
					return;
				}
			}

			// The new slot goes at the end of the packed run, enabled and on period setting 0, so
			// the enabled count and Sch_Day_Num[0] each grow by one. The placeholder row " " is
			// overwritten by List_Modify, which needs the row count to equal DateCount.
			int fromIndex = this.List_DayList.Items.Count;
			this.for_return.m_bCheck_Date[fromIndex] = true;
			this.for_return.m_iPS[fromIndex] = 0;
			this.for_return.m_Date[fromIndex] = this.Date_To_Add;
			this.for_return.m_bDate_modified[fromIndex] = true;
			this.List_DayList.Items.Add (" ");
			this.Sch_Day_Num[0] ++;
			this.En_Dis[0] ++;

			List_Modify (g_sortmode);

			SelectExistedDate (fromIndex);
			Date_To_Add = new DateTime ();
		}

		/// <summary>
		/// Picks the sort mode from the clicked button; a button matching none of the first three
		/// falls to Schedule_No, and clicking the current mode does nothing. The selected slot is
		/// read before the redraw and reselected after it, because the redraw can move it to
		/// another row.
		/// </summary>
		private void Btn_Sort_Click (object sender, System.EventArgs e)
		{
			if (this.List_DayList.Items.Count == 0)
				return;

			bool senderIsSortByNoBtn = ((Button)sender).Equals (Btn_SortByNo), senderIsSortByDateBtn = ((Button)sender).Equals (Btn_SortByDate);

			if (senderIsSortByNoBtn)
			{
				if (this.g_sortmode == SortMode.No)
					return;
				this.g_sortmode = SortMode.No;
			}
			else
			{
				if (((Button)sender).Equals (Btn_SortByEnable))
				{
					if (this.g_sortmode == SortMode.Enable)
						return;
					this.g_sortmode = SortMode.Enable;
				}
				else
				{
					if (senderIsSortByDateBtn)
					{
						if (this.g_sortmode == SortMode.Date)
							return;
						this.g_sortmode = SortMode.Date;
					}
					else
					{
						if (this.g_sortmode == SortMode.Schedule_No)
							return;
						this.g_sortmode = SortMode.Schedule_No;
					}
				}
			}

			// This local shadows the DateIndex field and stays -1 when nothing is selected.
			int DateIndex = -1;
			if (this.List_DayList.SelectedItem != null)
				DateIndex = this.GetNo ((string)this.List_DayList.Items[this.List_DayList.SelectedIndex]) - 1;

			this.List_Modify (g_sortmode);

			if (DateIndex != -1)
				this.SelectExistedDate (DateIndex);
		}

		/// <summary>
		/// Builds a row: the two-digit 1-based slot number, "*" for enabled or "-" for disabled,
		/// the date with its year unless Every_Year, and the period setting's combo text. Example:
		/// slot 4, enabled, begins "05." and then "*".
		/// </summary>
		string List_text(int No)
		{
			int Index = for_return.m_iPS[No];
			return (No + 1).ToString ("00") + ".        " +
										  (for_return.m_bCheck_Date [No] ? "*" : "-") + "         " + (this.Every_Year ? "  " : "") + Form1.Date_Proc (for_return.m_Date [No], !this.Every_Year) + 
										  "            " + (this.Every_Year ? "   " : "") + (string)comboBox1.Items [Index];
		}

		/// <summary>
		/// Reverses the numbering in List_text by reading the first two characters as the 1-based
		/// slot number; Convert.ToInt32 throws a FormatException if they are not digits.
		/// </summary>
		int GetNo(string text)
		{
			char[] number = new char[2] {text[0], text[1]};
			string index = new string (number);
			return Convert.ToInt32 (index);
		}

		/// <summary>
		/// Fills the index arrays List_Modify reads for g_sortmode; the dates go in parallel arrays
		/// passed with their counts to Form1.Date_Selection_Sort, or to its _No_Year variant when
		/// Every_Year.
		/// </summary>
		void SortByDate()
		{
			if (g_sortmode == SortMode.Enable || g_sortmode == SortMode.Schedule_No)
			{
				if (g_sortmode == SortMode.Enable)
				{
					int index_dis = 0, index_en = 0;
					// These sizes come from En_Dis, so the counters must match the check flags of
					// the first DateCount slots or the fill indexes run past the arrays.
					dtemp = new DateTime[En_Dis[0]];
					itemp = new int[En_Dis[0]];
					dtemp2 = new DateTime[En_Dis[1]];
					itemp2 = new int[En_Dis[1]];
					for (int i = 0; i < DateCount; ++i)
					{
						if (for_return.m_bCheck_Date[i])
						{
							dtemp[index_en] = for_return.m_Date[i];
							itemp[index_en++] = i;
						}
						else
						{
							dtemp2[index_dis] = for_return.m_Date[i];
							itemp2[index_dis++] = i;
						}
					}

					if (Every_Year)
					{
						Form1.Date_Selection_Sort_No_Year (dtemp, itemp, index_en);
						Form1.Date_Selection_Sort_No_Year (dtemp2, itemp2, index_dis);
						return;
					}
					Form1.Date_Selection_Sort (dtemp, itemp, index_en);
					Form1.Date_Selection_Sort (dtemp2, itemp2, index_dis);
				}
				else
				{
					for (int i = 0; i < 5; ++ i)
					{
						// Each bucket is sized by Sch_Day_Num, and TempEnd tracks how far each is
						// filled; with period settings {2, 0, 2}, iitemp[0] becomes {1} and
						// iitemp[2] becomes {0, 2} before sorting.
						ddtemp[i] = new DateTime[this.Sch_Day_Num[i]];
						iitemp[i] = new int[this.Sch_Day_Num[i]];
					}
					int []TempEnd = new int [5];
					for (int i = 0; i < DateCount; ++ i)
					{
						ddtemp [for_return.m_iPS [i]] [TempEnd[for_return.m_iPS [i]]] = for_return.m_Date[i];
						iitemp [for_return.m_iPS [i]] [TempEnd[for_return.m_iPS [i]]++] = i;
					}

					if (Every_Year)
					{
						for (int i = 0; i < 5; ++i)
							Form1.Date_Selection_Sort_No_Year (ddtemp [i], iitemp [i], Sch_Day_Num [i]);
						return;
					}

					for (int i = 0; i < 5; ++i)
						Form1.Date_Selection_Sort (ddtemp [i], iitemp [i], Sch_Day_Num [i]);
				}
				return;
			}

			// Reached for Date order: one array pair over all used slots.
			dtemp = new DateTime[DateCount];
			itemp = new int[DateCount];

			for (int i = 0; i < DateCount; ++ i)
			{
				if (for_return.m_bDate_modified[i])
				{
					dtemp[i] = for_return.m_Date[i];
					itemp[i] = i;
				}
			}

			if (Every_Year)
			{
				Form1.Date_Selection_Sort_No_Year (dtemp, itemp, DateCount);
				return;
			}
			Form1.Date_Selection_Sort (dtemp, itemp, DateCount);
		}

		/// <summary>
		/// Finds the row showing the given slot and selects it. If that row is already selected,
		/// setting SelectedIndex again would not reload the editors, so the handler is called
		/// directly; if no row shows the slot, nothing happens.
		/// </summary>
		void SelectExistedDate(int index)
		{
			for (int i = 0; i < this.List_DayList.Items.Count; ++ i)
			{
				if (index == GetNo ((string)this.List_DayList.Items[i]) - 1)
				{
					if (this.List_DayList.SelectedIndex == i)
						this.List_DayList_SelectedIndexChanged (null, null);
					else
						this.List_DayList.SelectedIndex = i;
					return;
				}
			}
		}

    private void _Click(object sender, EventArgs e)
    {
				
    }
  }
}
