/*
 * Lets the user edit one period setting of the current season in the current schedule as fifteen
 * rows, each with an enable check box, a from and a to time, and a Boolean, an integer and a real
 * value. The constructor builds for_return from the stored setting, creates the row controls,
 * fills their choices and then loads for_return into them. Checking a row enables its editors, and
 * choosing hour 24 as an end limits that row's end minute to 0. Save writes the rows back into
 * for_return and closes with Yes only when every number parses; Cancel closes with No; Copy from
 * swaps in another setting and reloads the rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    public class Period_Setting : System.Windows.Forms.Form
    {
        /// <summary>
        /// Number of period rows; every control array and every loop over rows uses this count, so
        /// it must match the length of the per-period arrays in PeriodSetting.
        /// </summary>
        private const int PSNUM = 15;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Button Btn_Save;
        private System.Windows.Forms.Button Btn_Cancel;
        /// <summary>
        /// Index of the period setting being edited; it is passed on to the Copy from dialog.
        /// </summary>
        private int Sch_Index;
        /// <summary>
        /// Working values the form loads into its controls and writes back to on save; it is
        /// replaced outright when a setting is copied in.
        /// </summary>
        public PeriodSetting for_return;
        private System.Windows.Forms.Button Btn_CopyFrom;

        private System.Windows.Forms.CheckBox[] PS_Enable;
        private System.Windows.Forms.ComboBox[] PS_Hour_From;
        private System.Windows.Forms.ComboBox[] PS_Minute_From;
        private System.Windows.Forms.ComboBox[] PS_Hour_To;
        private System.Windows.Forms.ComboBox[] PS_Minute_To;
        private System.Windows.Forms.ComboBox[] PS_Bool;
        private System.Windows.Forms.TextBox[] PS_Int;
        private System.Windows.Forms.TextBox[] PS_Real;

        /// <summary>
        /// Releases the designer container when disposing; the row controls belong to the form's
        /// Controls collection and are disposed with the form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.Btn_Save = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Btn_Save
            // 
            this.Btn_Save.Location = new System.Drawing.Point(12, 396);
            this.Btn_Save.Name = "Btn_Save";
            this.Btn_Save.Size = new System.Drawing.Size(102, 31);
            this.Btn_Save.TabIndex = 0;
            this.Btn_Save.Text = "Save and exit";
            this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.Location = new System.Drawing.Point(626, 396);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new System.Drawing.Size(102, 31);
            this.Btn_Cancel.TabIndex = 1;
            this.Btn_Cancel.Text = "Cancel";
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // Period_Setting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(740, 439);
            this.ControlBox = false;
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this.Btn_Save);
            this.Name = "Period_Setting";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Period_Setting";
            this.ResumeLayout(false);
        }

       public Period_Setting(int index)
        {
            InitializeComponent();
            // Builds the working values from the period setting at this index, in the season and
            // schedule currently selected in Form1.
            for_return = new PeriodSetting(Form1.schedule[Form1.Cur_Schedule].m_Season[Form1.Cur_Season].m_PS[index]);
            this.Sch_Index = index;

            // The window title is the name listed for this period setting index.
            this.Text = Target.m_PeriodSetting_name[index];
            // My_Initial must run before Load_Setting, because loading sets SelectedIndex on combo
            // boxes that need their items in place, or an out-of-range index would throw.
            My_Initial();
            Load_Setting();

            // Pinning both limits to the current size stops the user from resizing the form.
            this.MinimumSize = this.Size;
            this.MaximumSize = this.Size;
        }

        private void My_Initial()
        {
            Size Size_CBO_Hour = new Size(50, 20);
            Size Size_CBO_Minute = new Size(55, 20);
            Size Size_CBO_Bool = new Size(72, 20);
            Size Size_CBO_Int = new Size(50, 20);

            PS_Enable = new CheckBox[PSNUM];
            PS_Hour_From = new ComboBox[PSNUM];
            PS_Minute_From = new ComboBox[PSNUM];
            PS_Hour_To = new ComboBox[PSNUM];
            PS_Minute_To = new ComboBox[PSNUM];
            PS_Bool = new ComboBox[PSNUM];
            PS_Int = new TextBox[PSNUM];
            PS_Real = new TextBox[PSNUM];

            // Row i is placed at y = 80 + 20 * i, so row 0 sits at 80 and row 14 at 360, just
            // above the buttons at 396.
            for (int i = 0; i < PSNUM; i++)
            {
                int yoffset = 80 + i * 20;
                PS_Enable[i] = new CheckBox();
                PS_Enable[i].Size = Size_CBO_Int;
                PS_Enable[i].Location = new Point(5, yoffset);
                // Row labels run "01:" to "15:".
                PS_Enable[i].Text = (i + 1).ToString("00") + ":";
                PS_Enable[i].CheckStateChanged += new EventHandler(this.CheckBox_CheckStateChanged);
                this.Controls.Add(PS_Enable[i]);

                PS_Hour_From[i] = new ComboBox();
                PS_Hour_From[i].Size = Size_CBO_Hour;
                PS_Hour_From[i].Location = new Point(75, yoffset);
                // Every editor starts disabled; CheckBox_CheckStateChanged enables the row once
                // its box is checked, including when Load_Setting checks it.
                PS_Hour_From[i].Enabled = false;
                PS_Hour_From[i].KeyPress += new KeyPressEventHandler(Form1.Cbo_KeyPress_Handled);
                this.Controls.Add(PS_Hour_From[i]);

                PS_Minute_From[i] = new ComboBox();
                PS_Minute_From[i].Size = Size_CBO_Hour;
                PS_Minute_From[i].Location = new Point(135, yoffset);
                PS_Minute_From[i].Enabled = false;
                PS_Minute_From[i].KeyPress += new KeyPressEventHandler(Form1.Cbo_KeyPress_Handled);
                this.Controls.Add(PS_Minute_From[i]);

                PS_Hour_To[i] = new ComboBox();
                PS_Hour_To[i].Size = Size_CBO_Hour;
                PS_Hour_To[i].Location = new Point(265, yoffset);
                PS_Hour_To[i].SelectedIndexChanged += new EventHandler(this.ComboBox_Hour_To_SelectedIndexChanged);
                PS_Hour_To[i].Enabled = false;
                PS_Hour_To[i].KeyPress += new KeyPressEventHandler(Form1.Cbo_KeyPress_Handled);
                this.Controls.Add(PS_Hour_To[i]);

                PS_Minute_To[i] = new ComboBox();
                PS_Minute_To[i].Size = Size_CBO_Hour;
                PS_Minute_To[i].Location = new Point(325, yoffset);
                PS_Minute_To[i].Enabled = false;
                PS_Minute_To[i].KeyPress += new KeyPressEventHandler(Form1.Cbo_KeyPress_Handled);
                this.Controls.Add(PS_Minute_To[i]);

                PS_Bool[i] = new ComboBox();
                PS_Bool[i].Size = Size_CBO_Hour;
                PS_Bool[i].Location = new Point(470, yoffset);
                PS_Bool[i].KeyPress += new KeyPressEventHandler(Form1.Cbo_KeyPress_Handled);
                PS_Bool[i].Enabled = false;
                this.Controls.Add(PS_Bool[i]);

                PS_Int[i] = new TextBox();
                PS_Int[i].Size = Size_CBO_Minute;
                PS_Int[i].Location = new Point(535, yoffset);
                PS_Int[i].KeyPress += new  KeyPressEventHandler(Form1.Text_Integer_KeyPress_Handler);
                PS_Int[i].Enabled = false;
                this.Controls.Add(PS_Int[i]);

                PS_Real[i] = new TextBox();
                PS_Real[i].Size = Size_CBO_Bool;
                PS_Real[i].Location = new Point(600, yoffset);
                PS_Real[i].KeyPress +=new KeyPressEventHandler(Form1.Text_Real_KeyPress_Handler);
                PS_Real[i].Enabled = false;
                this.Controls.Add(PS_Real[i]);
            }

            Label Lbl_Hour_From = new Label();
            Lbl_Hour_From.Text = "Hour";
            Lbl_Hour_From.Size = new Size(48, 16);
            Lbl_Hour_From.Location = new Point(87, 60);
            this.Controls.Add(Lbl_Hour_From);

            Label Lbl_Minute_From = new Label();
            Lbl_Minute_From.Text = "Minute";
            Lbl_Minute_From.Size = new Size(48, 16);
            Lbl_Minute_From.Location = new Point(138, 60);
            this.Controls.Add(Lbl_Minute_From);

            Label Lbl_To = new Label();
            Lbl_To.Text = "To";
            Lbl_To.Size = new Size(18, 16);
            Lbl_To.Location = new Point(220, 60);
            this.Controls.Add(Lbl_To);

            Label Lbl_Hour_To = new Label();
            Lbl_Hour_To.Text = "Hour";
            Lbl_Hour_To.Size = new Size(48, 16);
            Lbl_Hour_To.Location = new Point(272, 60);
            this.Controls.Add(Lbl_Hour_To);

            Label Lbl_Minute_To = new Label();
            Lbl_Minute_To.Text = "Minute";
            Lbl_Minute_To.Size = new Size(48, 16);
            Lbl_Minute_To.Location = new Point(328, 60);
            this.Controls.Add(Lbl_Minute_To);

            Label Lbl_Bool = new Label();
            Lbl_Bool.Text = "Boolean";
            Lbl_Bool.Size = new Size(55, 16);
            Lbl_Bool.Location = new Point(470, 60);
            this.Controls.Add(Lbl_Bool);

            Label Lbl_Int = new Label();
            Lbl_Int.Text = "Integer";
            Lbl_Int.Size = new Size(54, 16);
            Lbl_Int.Location = new Point(540, 60);
            this.Controls.Add(Lbl_Int);

            Label Lbl_Real = new Label();
            Lbl_Real.Text = "Real";
            Lbl_Real.Size = new Size(39, 16);
            Lbl_Real.Location = new Point(620, 60);
            this.Controls.Add(Lbl_Real);

            Btn_CopyFrom = new System.Windows.Forms.Button();
            Btn_CopyFrom.Text = "Copy from";
            Btn_CopyFrom.Size = new System.Drawing.Size(75, 30);
            // Centres the 75-pixel-wide button horizontally, using the form width already set by
            // InitializeComponent.
            Btn_CopyFrom.Location = new System.Drawing.Point(this.Width / 2 - 37, 5);
            Btn_CopyFrom.Click += new System.EventHandler(this.Btn_CopyFrom_Click);
            this.Controls.Add(Btn_CopyFrom);

            Initial_Component_Item();

        }

        /// <summary>
        /// Each item's position equals the value it shows, so a combo box's SelectedIndex can be
        /// stored as the hour or minute number itself.
        /// </summary>
        private void Initial_Component_Item()
        {
            for (int i = 0; i < PSNUM; i++)
            {
                for (int j = 0; j < 24; j++)
                {
                    PS_Hour_From[i].Items.Add(j.ToString());
                    PS_Hour_To[i].Items.Add(j.ToString());
                }
                // Only the end hour offers 24, giving 25 end-hour items against 24 start-hour
                // items, so a period can end at midnight.
                PS_Hour_To[i].Items.Add("24");

                for (int j = 0; j < 60; j++)
                {
                    PS_Minute_From[i].Items.Add(j.ToString());
                    PS_Minute_To[i].Items.Add(j.ToString());
                }
                // "ON" is index 0 and "OFF" index 1, but the Boolean is read and written through
                // Text rather than the index.
                PS_Bool[i].Items.Add("ON");
                PS_Bool[i].Items.Add("OFF");
            }
        }
 
        /// <summary>
        /// Pushes for_return into the controls. End hour is set before end minute, so when the end
        /// hour is 24 the minute list is already cut to one item when the stored minute index is
        /// applied.
        /// </summary>
        private void Load_Setting()
        {
            for (int i = 0; i < PSNUM; i++)
            {
                PS_Enable[i].Checked = for_return.m_bCheck_Period[i];
                // Works because of the index-equals-value item lists, for example a stored hour 7
                // selects item "7".
                PS_Hour_From[i].SelectedIndex = for_return.m_iHour_From[i];
                PS_Minute_From[i].SelectedIndex = for_return.m_iMinute_From[i];
                PS_Hour_To[i].SelectedIndex = for_return.m_iHour_To[i];
                PS_Minute_To[i].SelectedIndex = for_return.m_iMinute_To[i];
                PS_Bool[i].Text = for_return.m_bBoolean[i] ? "ON" : "OFF";
                PS_Int[i].Text = Convert.ToString(for_return.m_iInteger[i]);
                PS_Real[i].Text = Convert.ToString(for_return.m_dReal[i]);
            }
        }

        /// <summary>
        /// Copies each row back into for_return in order and returns true at the first number that
        /// cannot be parsed. Disabled rows are saved too. Rows after the bad one are not written,
        /// and in the failing row the fields before the bad number already are.
        /// </summary>
        private bool Err_Save_Setting()
        {
            bool find_err = false;
            for (int i = 0; i < PSNUM; i++)
            {
                for_return.m_bCheck_Period[i] = PS_Enable[i].Checked;
                for_return.m_iHour_From[i] = PS_Hour_From[i].SelectedIndex;
                for_return.m_iMinute_From[i] = PS_Minute_From[i].SelectedIndex;
                for_return.m_iHour_To[i] = PS_Hour_To[i].SelectedIndex;
                for_return.m_iMinute_To[i] = PS_Minute_To[i].SelectedIndex;
                for_return.m_bBoolean[i] = PS_Bool[i].Text == "ON";
                try
                {
                    // An empty box is stored as 0 rather than rejected.
                    if (PS_Int[i].Text == "")
                    {
                        for_return.m_iInteger[i] = 0;
                    }
                    else
                    {
                        // Text such as "12a" throws FormatException, and "3000000000" throws
                        // OverflowException because it is above int.MaxValue.
                        for_return.m_iInteger[i] = Convert.ToInt32(PS_Int[i].Text);
                    }
                }
                catch (FormatException)
                { 
                    MessageBox.Show(string.Format("Format error.\nCannot convert {0} to integer.", PS_Int[i].Text));

                    // Focusing the box and selecting all of its text lets the user retype the bad
                    // value at once.
                    PS_Int[i].Focus();
                    PS_Int[i].Select(0, PS_Int[i].Text.Length);
                    find_err = true;
                    // Stops the row loop so only one message appears, for the first error found.
                    break;
                }
                catch (OverflowException)
                {
                    MessageBox.Show(string.Format("Overflow.\nPlease ensure the value is between {0} and {1}.", int.MinValue, int.MaxValue));

                    PS_Int[i].Focus();
                    PS_Int[i].Select(0, PS_Int[i].Text.Length);
                    find_err = true;
                    break;
                }

                // Same pattern for the real value: empty means 0, and any parse failure reports,
                // focuses the box and stops.
                try
                {
                    if (PS_Real[i].Text == "")
                    {
                        for_return.m_dReal[i] = 0;
                    }
                    else
                    {
                        for_return.m_dReal[i] = Convert.ToDouble(PS_Real[i].Text);
                    }
                }
                catch (FormatException)
                {
                    MessageBox.Show(string.Format("Format error.\nCannot convert {0} to Real.", PS_Real[i].Text));

                    PS_Real[i].Focus();
                    PS_Real[i].Select(0, PS_Real[i].Text.Length);
                    find_err = true;
                    break;
                }
                catch (OverflowException)
                {
                    MessageBox.Show(string.Format("Overflow.\nPlease ensure the value is between {0} and {1}.", double.MinValue, double.MaxValue));

                    PS_Real[i].Focus();
                    PS_Real[i].Select(0, PS_Real[i].Text.Length);
                    find_err = true;
                    break;
                }
            }
            // True means an error was shown and the form should stay open.
            return find_err;
        }

        /// <summary>
        /// Keeps the end-minute list consistent with the end hour: hour 24 allows only minute 0,
        /// and any other hour allows 0 to 59.
        /// </summary>
        private void ComboBox_Hour_To_SelectedIndexChanged(object o, EventArgs e)
        {
            // The sender is matched against each row's end-hour box to find its row.
            int row = 0;
            for (int i = 0; i < PSNUM; i++)
            {
                if (((ComboBox)o).Equals(PS_Hour_To[i]))
                {
                    row = i;
                    break;
                }
            }
            if (PS_Hour_To[row].Text == "24")
            {
                // The count check skips rebuilding when the list is already cut down, so repeated
                // choices of 24 do nothing.
                if (PS_Minute_To[row].Items.Count > 1)
                {
                    PS_Minute_To[row].Items.Clear();
                    PS_Minute_To[row].Items.Add("0");
                    // Forces the shown minute to 0, so 24:00 is the latest end time.
                    PS_Minute_To[row].Text = "0";
                }
            }
            else
            {
                // A single item means the list was cut for hour 24; adding 1 to 59 after the kept
                // "0" restores 60 items with index still equal to the minute.
                if (PS_Minute_To[row].Items.Count == 1)
                {
                    for (int i = 1; i < 60; i++)
                    {
                        PS_Minute_To[row].Items.Add(i.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Finds the row whose check box changed and enables or disables all seven editors of that
        /// row together.
        /// </summary>
        private void CheckBox_CheckStateChanged(object sender,EventArgs e)
        {
            int index = 0;
            CheckBox temp_CheckBox = (CheckBox)sender;

            for (int i = 0; i < PSNUM; i++)
            {
                if (temp_CheckBox.Equals(PS_Enable[i]))
                {
                    index = i;
                    break;
                }
            }

            PS_Hour_From[index].Enabled = PS_Minute_From[index].Enabled = 
            PS_Hour_To[index].Enabled = PS_Minute_To[index].Enabled =
            PS_Bool[index].Enabled = PS_Int[index].Enabled = PS_Real[index].Enabled=
                temp_CheckBox.Checked;
        }

        #region Copy Setting

        /// <summary>
        /// Opens the Day_List dialog for this setting index; on a Yes result the rows are reloaded
        /// from the chosen setting, discarding unsaved edits in the controls.
        /// </summary>
        private void Btn_CopyFrom_Click(object sender, System.EventArgs e)
        {
            Day_List Copy_From = new Day_List(this.Sch_Index);
            if (Copy_From.ShowDialog() == DialogResult.Yes)
            {
                // A new PeriodSetting is built from the dialog's result instead of assigning the
                // dialog's object directly.
                for_return = new PeriodSetting(Copy_From.for_return);
                Load_Setting();
            }
            // The dialog is shown modally, so it is disposed here whatever the result.
            Copy_From.Dispose();
        }
        #endregion

        #region SCH_Button

        /// <summary>
        /// Asks for confirmation, then saves; the form closes only when both the answer is Yes and
        /// every row parses.
        /// </summary>
        private void Btn_Save_Click(object sender, System.EventArgs e)
        {
            string message = "Are you sure to save and exit?";
            string caption = "Save";
            DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (result == DialogResult.Yes)
            {
                // Err_Save_Setting returns true on the first bad number. The dialog then stays
                // open with the field focused. Rows checked before the error have already been
                // written into for_return.
                if (!Err_Save_Setting())
                {
                    // Sets buse and stops at the first checked row; for example, if only row 5 is
                    // checked the loop ends at i = 4 with buse true, and with no checked rows buse
                    // stays false.
                    bool buse = false;
                    for (int i = 0; i < PSNUM; i++)
                        if (buse |= for_return.m_bCheck_Period[i])
                            break;

                    // The setting counts as used only when at least one period row is enabled.
                    for_return.m_bUsed = buse;

                    // Yes marks a successful save; for_return now holds every row's values.
                    this.DialogResult = DialogResult.Yes;
                    Close();
                }
            }
        }

        /// <summary>
        /// Closes with No. for_return is not rolled back, so a copy or a failed save attempt may
        /// already have changed it.
        /// </summary>
        private void Btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            Close();
        }
        #endregion
    }
}
