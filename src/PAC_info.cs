/*
 * Asks for the controller's IP and password and returns them in for_return_IP and for_return_Pwd
 * after OK. The static Last_IP, Last_Pwd and m_bRemember_Password outlive each dialog, so the next
 * one opens with the last IP and, when remembering is on, the last password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    /// <summary>
    /// Modal dialog that asks for the controller's IP and password. It offers the last IP, and
    /// the last password when it is remembered.
    /// </summary>
    public class PAC_info : Form
    {
        public static string Last_IP;
        public static string Last_Pwd;
        public static bool m_bRemember_Password;

        public string for_return_IP;
        public string for_return_Pwd;

        private Label Lab_IP;
        private Label Lab_Pwd;
        private TextBox Text_IP;
        private TextBox Text_Pwd;
        private CheckBox Check_Remember;
        private Button Btn_OK;
        private Button Btn_Cancel;

        public PAC_info(string title)
        {
            InitializeComponent();
            this.Text = title;
            // The checkbox and the static flag are reset from Form1.RememberPassword each time the
            // dialog opens; after that, the flag follows the checkbox.
            Check_Remember.Checked = m_bRemember_Password = Form1.RememberPassword;
            Text_IP.Text = Last_IP;
            if (m_bRemember_Password) Text_Pwd.Text = Last_Pwd;
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            // The IP is trimmed of surrounding spaces; the password is returned exactly as typed.
            for_return_IP = Last_IP = Text_IP.Text.Trim();
            for_return_Pwd = Text_Pwd.Text;
            // Only a remembered password is kept for the next dialog and for Record_IPandPwd.
            Last_Pwd = m_bRemember_Password ? for_return_Pwd : "";
            this.DialogResult = DialogResult.OK;
        }

        private void Check_Remember_CheckedChanged(object sender, EventArgs e)
        {
            m_bRemember_Password = Check_Remember.Checked;
        }

        private void InitializeComponent()
        {
            this.Lab_IP = new Label();
            this.Lab_Pwd = new Label();
            this.Text_IP = new TextBox();
            this.Text_Pwd = new TextBox();
            this.Check_Remember = new CheckBox();
            this.Btn_OK = new Button();
            this.Btn_Cancel = new Button();
            this.SuspendLayout();
            // 
            // Lab_IP
            // 
            this.Lab_IP.Location = new Point(12, 15);
            this.Lab_IP.Name = "Lab_IP";
            this.Lab_IP.Size = new Size(80, 20);
            this.Lab_IP.TabIndex = 0;
            this.Lab_IP.Text = "IP :";
            this.Lab_IP.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Text_IP
            // 
            this.Text_IP.Location = new Point(100, 15);
            this.Text_IP.Name = "Text_IP";
            this.Text_IP.Size = new Size(150, 22);
            this.Text_IP.TabIndex = 1;
            // 
            // Lab_Pwd
            // 
            this.Lab_Pwd.Location = new Point(12, 45);
            this.Lab_Pwd.Name = "Lab_Pwd";
            this.Lab_Pwd.Size = new Size(80, 20);
            this.Lab_Pwd.TabIndex = 2;
            this.Lab_Pwd.Text = "Password :";
            this.Lab_Pwd.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Text_Pwd
            // 
            this.Text_Pwd.Location = new Point(100, 45);
            this.Text_Pwd.Name = "Text_Pwd";
            this.Text_Pwd.PasswordChar = '*';
            this.Text_Pwd.Size = new Size(150, 22);
            this.Text_Pwd.TabIndex = 3;
            // 
            // Check_Remember
            // 
            this.Check_Remember.Location = new Point(100, 75);
            this.Check_Remember.Name = "Check_Remember";
            this.Check_Remember.Size = new Size(160, 20);
            this.Check_Remember.TabIndex = 4;
            this.Check_Remember.Text = "Remember password";
            this.Check_Remember.CheckedChanged += new EventHandler(this.Check_Remember_CheckedChanged);
            // 
            // Btn_OK
            // 
            this.Btn_OK.Location = new Point(40, 110);
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.Size = new Size(80, 28);
            this.Btn_OK.TabIndex = 5;
            this.Btn_OK.Text = "OK";
            this.Btn_OK.Click += new EventHandler(this.Btn_OK_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.DialogResult = DialogResult.Cancel;
            this.Btn_Cancel.Location = new Point(160, 110);
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.Size = new Size(80, 28);
            this.Btn_Cancel.TabIndex = 6;
            this.Btn_Cancel.Text = "Cancel";
            // 
            // PAC_info
            // 
            this.AcceptButton = this.Btn_OK;
            this.CancelButton = this.Btn_Cancel;
            this.ClientSize = new Size(280, 150);
            this.Controls.Add(this.Lab_IP);
            this.Controls.Add(this.Text_IP);
            this.Controls.Add(this.Lab_Pwd);
            this.Controls.Add(this.Text_Pwd);
            this.Controls.Add(this.Check_Remember);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.Btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PAC_info";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Controller info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
