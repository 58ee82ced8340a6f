using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    /// <summary>
    /// Lists the messages of the settings check. Form1 clears its list right after Show(), so the
    /// messages are copied here.
    /// </summary>
    public class Error_List : Form
    {
        private ListBox List_Err;

        public Error_List(ArrayList Err_Msg)
        {
            InitializeComponent();
            List_Err.Items.AddRange(Err_Msg.ToArray());
        }

        private void InitializeComponent()
        {
            this.List_Err = new ListBox();
            this.SuspendLayout();
            // 
            // List_Err
            // 
            this.List_Err.Dock = DockStyle.Fill;
            this.List_Err.HorizontalScrollbar = true;
            this.List_Err.Name = "List_Err";
            this.List_Err.TabIndex = 0;
            // 
            // Error_List
            // 
            this.ClientSize = new Size(640, 360);
            this.Controls.Add(this.List_Err);
            this.Name = "Error_List";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Error List";
            this.ResumeLayout(false);
        }
    }
}
