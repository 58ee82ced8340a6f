using System;
using System.Drawing;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    /// <summary>
    /// Modal date picker: returns DialogResult.OK with the taken date in for_return, or
    /// DialogResult.Cancel. A range limits the dates that can be taken.
    /// </summary>
    public class Calendar : Form
    {
        public DateTime for_return;

        private MonthCalendar monthCalendar1;
        private Button Btn_OK;
        private Button Btn_Cancel;

        public Calendar()
        {
            InitializeComponent();
        }

        public Calendar(DateTime selected) : this()
        {
            monthCalendar1.SetDate(selected);
        }

        public Calendar(DateTime min, DateTime max) : this()
        {
            monthCalendar1.MinDate = min;
            monthCalendar1.MaxDate = max;
        }

        public Calendar(DateTime min, DateTime max, DateTime selected) : this(min, max)
        {
            // A date outside the range (a season whose dates changed since) is not preselected.
            if (selected >= min && selected <= max) monthCalendar1.SetDate(selected);
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            for_return = monthCalendar1.SelectionStart.Date;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.monthCalendar1 = new MonthCalendar();
            this.Btn_OK = new Button();
            this.Btn_Cancel = new Button();
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.Location = new Point(10, 10);
            this.monthCalendar1.MaxSelectionCount = 1;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 0;
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new Point(20, 190);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new Size(80, 28);
            this.Btn_OK.TabIndex = 1;
            this.Btn_OK.Text = "OK";
            this.Btn_OK.Click += new EventHandler(this.Btn_OK_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.DialogResult = DialogResult.Cancel;
            this.Btn_Cancel.Location = new Point(130, 190);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new Size(80, 28);
            this.Btn_Cancel.TabIndex = 2;
            this.Btn_Cancel.Text = "Cancel";
            // 
            // Calendar
            // 
            this.AcceptButton = this.Btn_OK;
            this.CancelButton = this.Btn_Cancel;
            this.ClientSize = new Size(230, 230);
            this.Controls.Add(this.monthCalendar1);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.Btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Calendar";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calendar";
            this.ResumeLayout(false);
        }
    }
}
