/*
 * Reads and sets a controller's clock over TCP and shows it next to the PC's clock. The
 * constructor reads the clock once with Exchange_Time(-2) and stores the difference in PAC_Offset.
 * After that, timer1 calls Show_Time every second, and Show_Time adds the offset to the PC's time
 * instead of asking the controller again. Synchronize sends the PC's time with Exchange_Time(-3)
 * and stores the clock in the controller's answer as the new offset.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    /// <summary>
    /// The "Controller time synchronization" dialog. Created, it reads the controller's clock;
    /// Synchronize sets that clock to the PC's time. Both use the handshake of the settings
    /// transfers, with -2 (read) or -3 (set) in the request's size field.
    /// </summary>
    public class PAC_Time : Form
    {
        /// <summary>
        /// False when the first clock read failed; PAC_Offset then stays zero, so the controller
        /// row shows the PC's time.
        /// </summary>
        public bool Initial_Success;

        private IPEndPoint IPandPort;
        private string Pwd;
        // The controller's clock minus the PC's, so both can be shown ticking.
        private TimeSpan PAC_Offset;

        private System.ComponentModel.IContainer components;
        private Label Lab_PAC;
        private Label Lab_PAC_Time;
        private Label Lab_PC;
        private Label Lab_PC_Time;
        private Button Btn_Sync;
        private Button Btn_Close;
        private Timer timer1;

        public PAC_Time(IPEndPoint IPandPort, string Pwd)
        {
            InitializeComponent();
            this.IPandPort = IPandPort;
            this.Pwd = Pwd;
            Initial_Success = Exchange_Time(-2, null);
            // The clock is read before the form is shown, and this call fills both labels without
            // waiting a second for the first tick.
            Show_Time(null, null);
        }

        /// <summary>
        /// Sends the request (and, to set the clock, the seven time bytes) and reads the seven
        /// bytes of the controller's clock: year (low byte first), month, day, hour, minute,
        /// second. A failure is shown and returns false.
        /// </summary>
        private bool Exchange_Time(int request, byte[] time)
        {
            int Uint32Pwd;
            // The password must be a whole number with no leading zeros: "0" and "123" pass, but
            // "0123" and "abc" are refused before any connection is made.
            if (!int.TryParse(Pwd, out Uint32Pwd) || (Uint32Pwd != 0 && Pwd[0] == '0'))
            {
                MessageBox.Show("Password error.");
                return false;
            }

            string err = null;
            byte[] buffer = new byte[4096];
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.SendTimeout = 10000;
            socket.ReceiveTimeout = 10000;
            try
            {
                socket.Connect(IPandPort);
                // The controller sends first; only the first four bytes of this reply are used, as
                // buffer[0] to buffer[3] in preReq.
                socket.Receive(buffer, buffer.Length, SocketFlags.None);
                // Prev is the six-byte request: the size field in little-endian order (for
                // example, -2 as FE FF FF FF), then two CRC bytes filled in below.
                byte[] Prev = { (byte)request, (byte)(request >> 8), (byte)(request >> 16), (byte)(request >> 24), 0, 0 };
                // The handshake block of the transfers: password, size field and the four bytes the
                // controller sent on connecting, interleaved.
                byte[] preReq = { (byte)Uint32Pwd, (byte)(Uint32Pwd >> 8), buffer[0],
                                  Prev[0], Prev[1], Prev[2], Prev[3],
                                  buffer[1], buffer[2], buffer[3],
                                  (byte)(Uint32Pwd >> 16), (byte)(Uint32Pwd >> 24) };
                // The CRC of preReq, computed with Form1's tables, goes into Prev[4] and Prev[5];
                // preReq itself is never sent.
                CRC.Check_Sum(preReq.Length, preReq, out Prev[4], out Prev[5]);
                socket.Send(Prev, Prev.Length, SocketFlags.None);
                // For a set request, the seven time bytes follow the request on the same
                // connection.
                if (time != null) socket.Send(time, time.Length, SocketFlags.None);

                int length = socket.Receive(buffer, buffer.Length, SocketFlags.None);
                // A four-byte answer of -1 means the password check failed; any length other than
                // seven is a protocol error.
                if (length == 4 && BitConverter.ToInt32(buffer, 0) == -1) err = "Incorrect password.";
                else if (length != 7) err = "Receive time error.";
                else PAC_Offset = new DateTime(buffer[0] | buffer[1] << 8, buffer[2], buffer[3], buffer[4], buffer[5], buffer[6]) - DateTime.Now;
            }
            catch (SocketException)
            {
                err = "Remote PAC doesn't response. It might be ethernet problem or PAC doesn't enable schedule control.";
            }
            catch (ArgumentOutOfRangeException)
            {
                // Seven bytes that form no valid date, such as month 13, make the DateTime
                // constructor throw; this is reported like a short reply.
                err = "Receive time error.";
            }
            socket.Close();

            if (err != null) MessageBox.Show(err);
            return err == null;
        }

        private void Show_Time(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            Lab_PC_Time.Text = now.ToString("yyyy/MM/dd HH:mm:ss");
            // Example: if the controller read 10:00:05 when the PC read 10:00:00, PAC_Offset is
            // five seconds and this label stays five seconds ahead on every tick.
            Lab_PAC_Time.Text = (now + PAC_Offset).ToString("yyyy/MM/dd HH:mm:ss");
        }

        private void Btn_Sync_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            // Uses the same seven-byte layout as the reply: year low byte first, then month, day,
            // hour, minute, second; the fraction of a second is dropped.
            byte[] time = { (byte)now.Year, (byte)(now.Year >> 8), (byte)now.Month, (byte)now.Day, (byte)now.Hour, (byte)now.Minute, (byte)now.Second };
            if (Exchange_Time(-3, time))
            {
                // Exchange_Time has already replaced PAC_Offset with the controller's answer, so
                // the labels now show the new clock.
                Show_Time(null, null);
                MessageBox.Show("Synchronization success.");
            }
        }

        /// <summary>
        /// Disposing components also disposes timer1, which was created in that container, so
        /// Show_Time stops ticking.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Lab_PAC = new Label();
            this.Lab_PAC_Time = new Label();
            this.Lab_PC = new Label();
            this.Lab_PC_Time = new Label();
            this.Btn_Sync = new Button();
            this.Btn_Close = new Button();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // Lab_PAC
            // 
            this.Lab_PAC.Location = new Point(12, 15);
            this.Lab_PAC.Name = "Lab_PAC";
            this.Lab_PAC.Size = new Size(130, 20);
            this.Lab_PAC.TabIndex = 0;
            this.Lab_PAC.Text = "Controller time :";
            this.Lab_PAC.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Lab_PAC_Time
            // 
            this.Lab_PAC_Time.Location = new Point(150, 15);
            this.Lab_PAC_Time.Name = "Lab_PAC_Time";
            this.Lab_PAC_Time.Size = new Size(160, 20);
            this.Lab_PAC_Time.TabIndex = 1;
            this.Lab_PAC_Time.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Lab_PC
            // 
            this.Lab_PC.Location = new Point(12, 45);
            this.Lab_PC.Name = "Lab_PC";
            this.Lab_PC.Size = new Size(130, 20);
            this.Lab_PC.TabIndex = 2;
            this.Lab_PC.Text = "PC time :";
            this.Lab_PC.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Lab_PC_Time
            // 
            this.Lab_PC_Time.Location = new Point(150, 45);
            this.Lab_PC_Time.Name = "Lab_PC_Time";
            this.Lab_PC_Time.Size = new Size(160, 20);
            this.Lab_PC_Time.TabIndex = 3;
            this.Lab_PC_Time.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Btn_Sync
            // 
            this.Btn_Sync.Location = new Point(30, 80);
            this.Btn_Sync.Name = "Btn_Sync";
            this.Btn_Sync.Size = new Size(120, 30);
            this.Btn_Sync.TabIndex = 4;
            this.Btn_Sync.Text = "Synchronize";
            this.Btn_Sync.Click += new EventHandler(this.Btn_Sync_Click);
            // 
            // Btn_Close
            // 
            this.Btn_Close.DialogResult = DialogResult.Cancel;
            this.Btn_Close.Location = new Point(180, 80);
            this.Btn_Close.Name = "Btn_Close";
            this.Btn_Close.Size = new Size(120, 30);
            this.Btn_Close.TabIndex = 5;
            this.Btn_Close.Text = "Close";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.Show_Time);
            // 
            // PAC_Time
            // 
            this.CancelButton = this.Btn_Close;
            this.ClientSize = new Size(330, 125);
            this.Controls.Add(this.Lab_PAC);
            this.Controls.Add(this.Lab_PAC_Time);
            this.Controls.Add(this.Lab_PC);
            this.Controls.Add(this.Lab_PC_Time);
            this.Controls.Add(this.Btn_Sync);
            this.Controls.Add(this.Btn_Close);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PAC_Time";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Controller time synchronization";
            this.ResumeLayout(false);
        }
    }
}
