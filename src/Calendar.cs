/*
 * Modal date picker. A constructor can set a range and a preselected date. OK stores the chosen
 * day in for_return and closes with DialogResult.OK. Cancel or Escape closes with Cancel and
 * leaves for_return unchanged.
 */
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

        private DateTimePicker dateTimePicker1;
        private Button Btn_OK;
        private Button Btn_Cancel;

        public Calendar()
        {
            InitializeComponent();
        }

        public Calendar(DateTime selected) : this()
        {
            dateTimePicker1.Value = selected;
        }

        public Calendar(DateTime min, DateTime max) : this()
        {
            dateTimePicker1.MinDate = min;
            dateTimePicker1.MaxDate = max;
        }

        /// <summary>
        /// Chaining to the range constructor sets MinDate and MaxDate first, so this check matches
        /// the picker's own limits and an out-of-range Value is never assigned.
        /// </summary>
        public Calendar(DateTime min, DateTime max, DateTime selected) : this(min, max)
        {
            // A date outside the range (a season whose dates changed since) is not preselected.
            if (selected >= min && selected <= max) dateTimePicker1.Value = selected;
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            // .Date drops the time of day, so for_return is always midnight of the chosen day.
            for_return = dateTimePicker1.Value.Date;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.dateTimePicker1 = new DateTimePicker();
            this.Btn_OK = new Button();
            this.Btn_Cancel = new Button();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy/MM/dd";
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new Point(20, 15);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new Size(190, 22);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new Point(20, 55);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new Size(80, 28);
            this.Btn_OK.TabIndex = 1;
            this.Btn_OK.Text = "OK";
            this.Btn_OK.Click += new EventHandler(this.Btn_OK_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.DialogResult = DialogResult.Cancel;
            this.Btn_Cancel.Location = new Point(130, 55);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new Size(80, 28);
            this.Btn_Cancel.TabIndex = 2;
            this.Btn_Cancel.Text = "Cancel";
            // 
            // Calendar
            // 
            this.AcceptButton = this.Btn_OK;
            this.CancelButton = this.Btn_Cancel;
            this.ClientSize = new Size(230, 95);
            this.Controls.Add(this.dateTimePicker1);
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
