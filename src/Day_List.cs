/*
 * Shows a fixed-size dialog for choosing which season and period setting of the current schedule
 * to copy into the caller's slot. The season buttons sit in panel1 and the period buttons in
 * panel2, so each set is exclusive on its own. Each selection change updates a summary line, and
 * changing the season also remarks which period settings are in use. Confirm asks once more, then
 * exposes the chosen entry in for_return and closes with DialogResult.Yes, while Cancel closes
 * with DialogResult.No.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    public class Day_List : Form
    {
        /// <summary>
        /// Index of the destination period setting; it is only used to label the destination in the
        /// messages.
        /// </summary>
        int Caller_index;
        /// <summary>
        /// Read from Form1 once, when the form is constructed; later changes in Form1 are not
        /// picked up.
        /// </summary>
        int Cur_Tar = Form1.Cur_Schedule;
        int Cur_Sea = Form1.Cur_Season;   
        int Cur_Day = Form1.Cur_Day;      
        RadioButton[] RB_Sea;
        RadioButton[] RB_Sch;
        public PeriodSetting for_return;
        /// <summary>
        /// Updated by the two CheckedChanged handlers; both start at 0.
        /// </summary>
        int Sea_Source_Index, Sch_Source_Index;

        private IContainer components = null;
        private RadioButton RBS_0;
        private RadioButton RBS_1;
        private RadioButton RBS_2;
        private RadioButton RBS_3;
        private RadioButton RBS_4;
        private Button Btn_Yes;
        private Button Btn_No;
        private RadioButton RBD_0;
        private RadioButton RBD_1;
        private RadioButton RBD_2;
        private RadioButton RBD_3;
        private Label Lab_ExplainMsg;
        private Panel panel1;
        private Panel panel2;
        private RadioButton RBD_4;
        private Label label1;

        public Day_List(int index)
        {
            InitializeComponent();
            Caller_index = index;
            My_Initial();
            // Setting both limits to the size given by InitializeComponent stops the user from
            // resizing the dialog.
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;
        }

        private void My_Initial()/*Radio button initial*/
        {
            Lab_ExplainMsg.Text = "Choose the schedule you want to copy from.";

            //Initial Season_List
            RBS_0.Text = Target.m_Season_name[0] + ((Form1.schedule[Cur_Tar].m_Season[0].m_bTotalEnable) ? " *" : "");
            RBS_1.Text = Target.m_Season_name[1] + ((Form1.schedule[Cur_Tar].m_Season[1].m_bTotalEnable) ? " *" : "");
            RBS_2.Text = Target.m_Season_name[2] + ((Form1.schedule[Cur_Tar].m_Season[2].m_bTotalEnable) ? " *" : "");
            RBS_3.Text = Target.m_Season_name[3] + ((Form1.schedule[Cur_Tar].m_Season[3].m_bTotalEnable) ? " *" : "");
            RBS_4.Text = Target.m_Season_name[4] + ((Form1.schedule[Cur_Tar].m_Season[4].m_bTotalEnable) ? " *" : "");

            // The handlers are attached before the Checked assignments at the end, so those
            // assignments run them and fill label1 and the period texts.
            RBS_0.CheckedChanged += new EventHandler(RBS_SelectedIndexChanged);
            RBS_1.CheckedChanged += new EventHandler(RBS_SelectedIndexChanged);
            RBS_2.CheckedChanged += new EventHandler(RBS_SelectedIndexChanged);
            RBS_3.CheckedChanged += new EventHandler(RBS_SelectedIndexChanged);
            RBS_4.CheckedChanged += new EventHandler(RBS_SelectedIndexChanged);

            RB_Sea = new RadioButton[5] { RBS_0, RBS_1, RBS_2, RBS_3, RBS_4 };

            //Initial Day_List
            RBD_0.Text = Target.m_PeriodSetting_name[0];
            RBD_1.Text = Target.m_PeriodSetting_name[1];
            RBD_2.Text = Target.m_PeriodSetting_name[2];
            RBD_3.Text = Target.m_PeriodSetting_name[3];
            RBD_4.Text = Target.m_PeriodSetting_name[4];

            RBD_0.CheckedChanged += new EventHandler(RBD_SelectedIndexChanged);
            RBD_1.CheckedChanged += new EventHandler(RBD_SelectedIndexChanged);
            RBD_2.CheckedChanged += new EventHandler(RBD_SelectedIndexChanged);
            RBD_3.CheckedChanged += new EventHandler(RBD_SelectedIndexChanged);
            RBD_4.CheckedChanged += new EventHandler(RBD_SelectedIndexChanged);

            // RB_Sch must exist before RBS_0 is checked below, because the season handler writes
            // through it.
            RB_Sch = new RadioButton[5] { RBD_0, RBD_1, RBD_2, RBD_3, RBD_4 };

            // Checking RBS_0 runs RBS_SelectedIndexChanged, which marks the period settings of
            // season 0. Checking RBD_0 then fills label1 with both indices at 0.
            RBS_0.Checked = true;
            RBD_0.Checked = true;
        }

        private void Btn_Yes_Click(object sender, EventArgs e)
        {
            int Season_Index = 0, Schedule_Index = 0;
            // Every control in panel1 is cast to RadioButton, so adding any other kind of control
            // to the panel would make this loop throw.
            foreach (RadioButton rbtn in this.panel1.Controls)
            {
                if (rbtn.Checked == true)
                {
                    // The index is the last character of the button's Name. For example, "RBS_3"
                    // gives '3' - '0' = 3, so this only works for single-digit suffixes.
                    Season_Index = rbtn.Name[rbtn.Name.Length - 1] - '0';
                }
            }

            foreach (RadioButton rbtn in this.panel2.Controls)
            {
                if (rbtn.Checked == true)
                {
                    Schedule_Index = rbtn.Name[rbtn.Name.Length - 1] - '0';
                }
            }

            string msg = "Are you sure to copy period setting from [" + Target.m_Season_name[Season_Index] + " > " + Target.m_PeriodSetting_name[Schedule_Index] +
                           "] to [" + Target.m_Season_name[Cur_Sea] + " > " + Target.m_PeriodSetting_name[Caller_index] + "] ?";
            string caption = "Save";

            DialogResult result;

            result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            // On No the dialog stays open and for_return is left unset.
            if (result == DialogResult.Yes)
            {
                /* Return the chosen period setting */

                this.for_return = Form1.schedule[Cur_Tar].m_Season[Season_Index].m_PS[Schedule_Index];

                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
        }

        private void Btn_No_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// CheckedChanged fires for both the button being unchecked and the one being checked.
        /// Scanning for the checked button makes both calls give the same result.
        /// </summary>
        private void RBS_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (RadioButton rbtn in this.panel1.Controls)
            {
                if (rbtn.Checked == true)/*確認哪一個被按到，Season*/
                {
                    Sea_Source_Index = rbtn.Name[rbtn.Name.Length - 1] - '0';
                }
            }

            //---Change controll setting---//
            for (int index = 0; index < 5; index++)
            {
                // Period names get " *" when that period setting is used in the selected source
                // season.
                RB_Sch[index].Text = Target.m_PeriodSetting_name[index] + ((Form1.schedule[Cur_Tar].m_Season[Sea_Source_Index].m_PS[index].m_bUsed) ? " *" : "");
            }

            label1.Text = "Copy from [" + Target.m_Season_name[Sea_Source_Index] + " > " + Target.m_PeriodSetting_name[Sch_Source_Index]
                          + "] to [" + Target.m_Season_name[Cur_Sea] + " > " + Target.m_PeriodSetting_name[Caller_index] + "].";
        }

        /// <summary>
        /// The period marks depend only on the season, so this handler only refreshes the summary.
        /// </summary>
        private void RBD_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (RadioButton rbtn in this.panel2.Controls)
            {
                if (rbtn.Checked == true)/*確認哪一個被按到，Schedule*/
                {
                    Sch_Source_Index = rbtn.Name[rbtn.Name.Length - 1] - '0';
                }
            }
            //---Change controll setting---//
            label1.Text = "Copy from [" + Target.m_Season_name[Sea_Source_Index] + " > " + Target.m_PeriodSetting_name[Sch_Source_Index]
                          + "] to [" + Target.m_Season_name[Cur_Sea] + " > " + Target.m_PeriodSetting_name[Caller_index] + "].";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order in which panel2 adds its buttons has no effect on the indices, because each
        /// index comes from a button's Name.
        /// </summary>
        private void InitializeComponent()
        {
            this.RBS_0 = new RadioButton();
            this.RBS_1 = new RadioButton();
            this.RBS_2 = new RadioButton();
            this.RBS_3 = new RadioButton();
            this.RBS_4 = new RadioButton();
            this.Btn_Yes = new Button();
            this.Btn_No = new Button();
            this.RBD_0 = new RadioButton();
            this.RBD_1 = new RadioButton();
            this.RBD_2 = new RadioButton();
            this.RBD_3 = new RadioButton();
            this.Lab_ExplainMsg = new Label();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.RBD_4 = new RadioButton();
            this.label1 = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // RBS_0
            // 
            this.RBS_0.Location = new Point(3, 12);
            this.RBS_0.Name = "RBS_0";
            this.RBS_0.Size = new Size(100, 20);
            this.RBS_0.TabIndex = 0;
            this.RBS_0.Text = "radioButton1";
            // 
            // RBS_1
            // 
            this.RBS_1.Location = new Point(3, 38);
            this.RBS_1.Name = "RBS_1";
            this.RBS_1.Size = new Size(100, 20);
            this.RBS_1.TabIndex = 1;
            this.RBS_1.Text = "radioButton2";
            // 
            // RBS_2
            // 
            this.RBS_2.Location = new Point(3, 64);
            this.RBS_2.Name = "RBS_2";
            this.RBS_2.Size = new Size(100, 20);
            this.RBS_2.TabIndex = 2;
            this.RBS_2.Text = "radioButton3";
            // 
            // RBS_3
            // 
            this.RBS_3.Location = new Point(3, 90);
            this.RBS_3.Name = "RBS_3";
            this.RBS_3.Size = new Size(100, 20);
            this.RBS_3.TabIndex = 3;
            this.RBS_3.Text = "radioButton4";
            // 
            // RBS_4
            // 
            this.RBS_4.Location = new Point(3, 116);
            this.RBS_4.Name = "RBS_4";
            this.RBS_4.Size = new Size(100, 20);
            this.RBS_4.TabIndex = 4;
            this.RBS_4.Text = "radioButton5";
            // 
            // Btn_Yes
            // 
            this.Btn_Yes.Location = new Point(57, 249);
            this.Btn_Yes.Name = "Btn_Yes";
            this.Btn_Yes.Size = new Size(100, 31);
            this.Btn_Yes.TabIndex = 5;
            this.Btn_Yes.Text = "Confirm";
            this.Btn_Yes.Click += new EventHandler(this.Btn_Yes_Click);
            // 
            // Btn_No
            // 
            this.Btn_No.Location = new Point(263, 249);
            this.Btn_No.Name = "Btn_No";
            this.Btn_No.Size = new Size(100, 31);
            this.Btn_No.TabIndex = 6;
            this.Btn_No.Text = "Cancel";
            this.Btn_No.Click += new EventHandler(this.Btn_No_Click);
            // 
            // RBD_0
            // 
            this.RBD_0.Location = new Point(3, 12);
            this.RBD_0.Name = "RBD_0";
            this.RBD_0.Size = new Size(100, 20);
            this.RBD_0.TabIndex = 7;
            this.RBD_0.Text = "radioButton6";
            // 
            // RBD_1
            // 
            this.RBD_1.Location = new Point(3, 38);
            this.RBD_1.Name = "RBD_1";
            this.RBD_1.Size = new Size(100, 20);
            this.RBD_1.TabIndex = 8;
            this.RBD_1.Text = "radioButton7";
            // 
            // RBD_2
            // 
            this.RBD_2.Location = new Point(3, 64);
            this.RBD_2.Name = "RBD_2";
            this.RBD_2.Size = new Size(100, 20);
            this.RBD_2.TabIndex = 9;
            this.RBD_2.Text = "radioButton8";
            // 
            // RBD_3
            // 
            this.RBD_3.Location = new Point(3, 90);
            this.RBD_3.Name = "RBD_3";
            this.RBD_3.Size = new Size(100, 20);
            this.RBD_3.TabIndex = 10;
            this.RBD_3.Text = "radioButton9";
            // 
            // Lab_ExplainMsg
            // 
            this.Lab_ExplainMsg.Font = new Font("PMingLiU", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.Lab_ExplainMsg.Location = new Point(0, 9);
            this.Lab_ExplainMsg.Name = "Lab_ExplainMsg";
            this.Lab_ExplainMsg.Size = new Size(404, 18);
            this.Lab_ExplainMsg.TabIndex = 3;
            this.Lab_ExplainMsg.Text = "Msg";
            this.Lab_ExplainMsg.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RBS_0);
            this.panel1.Controls.Add(this.RBS_1);
            this.panel1.Controls.Add(this.RBS_2);
            this.panel1.Controls.Add(this.RBS_3);
            this.panel1.Controls.Add(this.RBS_4);
            this.panel1.Location = new Point(70, 86);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(120, 144);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.RBD_4);
            this.panel2.Controls.Add(this.RBD_0);
            this.panel2.Controls.Add(this.RBD_2);
            this.panel2.Controls.Add(this.RBD_1);
            this.panel2.Controls.Add(this.RBD_3);
            this.panel2.Location = new Point(242, 86);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(116, 144);
            this.panel2.TabIndex = 1;
            // 
            // RBD_4
            // 
            this.RBD_4.Location = new Point(3, 116);
            this.RBD_4.Name = "RBD_4";
            this.RBD_4.Size = new Size(100, 20);
            this.RBD_4.TabIndex = 11;
            this.RBD_4.Text = "radioButton1";
            // 
            // label1
            // 
            this.label1.Font = new Font("PMingLiU", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new Point(0, 38);
            this.label1.Name = "label1";
            this.label1.Size = new Size(404, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // Day_List
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(404, 292);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Lab_ExplainMsg);
            this.Controls.Add(this.Btn_No);
            this.Controls.Add(this.Btn_Yes);
            this.Name = "Day_List";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "List";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
