using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    public class NetWork_Progress : Form
    {
        private IContainer components = null;
        public ProgressBar progressBar1;
        public Label label1;

        private bool IsSendFile = true;

        public NetWork_Progress()
        {
            InitializeComponent();
        }
        public NetWork_Progress(bool IsSendFile)
        {
            InitializeComponent();

            this.IsSendFile = IsSendFile;
            this.Text = (IsSendFile == true) ? "Sending file..." : "Receiving file...";
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;

            this.progressBar1.Maximum = 100;
            this.progressBar1.Minimum = 0;

            // The worker starts only with this constructor; the parameterless one shows a static
            // dialog. It starts once the form is loaded, since it calls the form through Invoke,
            // which needs the window handle.
            t = new Thread(Set_Progress_Status); 
            t.IsBackground = true;
            this.Load += delegate { t.Start(); };
        }

        private void NetWork_Progress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Aborting and joining here stops the worker from touching the form after it is
            // closed.
            if (t != null && t.IsAlive)
            {
                t.Abort();
                t.Join();
            }
        }

        Thread t;
        void Set_Progress_Status()
        {
            DeleForThread_1 threadFunc1 = new DeleForThread_1(ForClose);
            DeleForThread_2 threadFunc2 = new DeleForThread_2(ForSetProgressbar);
            int percentage = 0, last_bytes = -1;

            do
            {
                // Waits for the transfer side to signal progress, or for a second. A failed
                // transfer's last signal can fold into the one before it, so a wait that ends
                // with the count unchanged closes the dialog below.
                Form1.Progress_Changed.WaitOne(1000);
                if(IsSendFile)
                {
                    // Byte count unchanged since the last signal is taken as a stalled or finished
                    // transfer, so the dialog closes.
                    if(last_bytes == Form1.SendBytes)
                    {
                        this.BeginInvoke(threadFunc1);
                        return;
                    }
                    last_bytes = (int)Form1.SendBytes;
                    // Integer percentage truncates: 512 of 1024 bytes gives 50; the loop ends only
                    // when it reaches exactly 100.
                    percentage = (int)(((float)(Form1.SendBytes ) / (float)Form1.TotalSize) * 100);
                }
                else
                {
                    if(last_bytes == Form1.RecvBytes)
                    {
                        this.BeginInvoke(threadFunc1);
                        return;
                    }
                    last_bytes = (int)Form1.RecvBytes;
                    percentage = (int)(((float)(Form1.RecvBytes) / (float)Form1.TotalSize) * 100);
                }

                // The form's controls are touched only on the form's own thread, through Invoke.
                // Closing is posted with BeginInvoke, so the worker has ended when
                // NetWork_Progress_FormClosing joins it.
                this.Invoke(threadFunc2, percentage);
            } while(percentage != 100);

            this.BeginInvoke(threadFunc1);
        }

        void ForClose()
        {
            this.Close();
        }
        void ForSetProgressbar(int val)
        {
            progressBar1.Value = val;
            label1.Text = Convert.ToString(val) + " %";
        }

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
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(95, 29);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(210, 25);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(184, 77);
            this.label1.Name = "label1";
            this.label1.Size = new Size(14, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "%";
            // 
            // NetWork_Progress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 113);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Name = "NetWork_Progress";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "NetWork_Progress";
            this.FormClosing += new FormClosingEventHandler(this.NetWork_Progress_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
