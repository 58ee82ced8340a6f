/*
 * Shows a fixed about text; OK closes it through its DialogResult, and Enter presses OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    /// <summary>
    /// The Help-about dialog.
    /// </summary>
    public class Help : Form
    {
        private Label label1;
        private Button Btn_OK;

        public Help()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.Btn_OK = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(376, 110);
            this.label1.TabIndex = 0;
            this.label1.Text = "Schedule-Control Utility (Schedule_in_PC)\n\n" +
                "Edits the schedule settings that a controller on the network runs: ten targets, " +
                "each with its seasons, day types, special days and period settings. " +
                "Settings are saved to and opened from the PC, sent to and got from the controller, " +
                "and the controller's clock can be set to the PC's time.";
            // 
            // Btn_OK
            // 
            this.Btn_OK.DialogResult = DialogResult.OK;
            this.Btn_OK.Location = new Point(160, 130);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new Size(80, 28);
            this.Btn_OK.TabIndex = 1;
            this.Btn_OK.Text = "OK";
            // 
            // Help
            // 
            this.AcceptButton = this.Btn_OK;
            this.ClientSize = new Size(400, 170);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Btn_OK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Help";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Help-about";
            this.ResumeLayout(false);
        }
    }
}
