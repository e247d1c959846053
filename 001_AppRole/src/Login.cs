using System;
using System.Windows.Forms;

namespace AppRole
{
    public partial class Login : Form
    {
        /// <summary>
        /// 登录成功的用户名
        /// </summary>
        public static string lname = "";
        /// <summary>
        /// 登录成功的密码
        /// </summary>
        public static string lpwd = "";

        public Login()
        {
            InitializeComponent();
        }

        private void Login_Load(object sender, EventArgs e)
        {
            RoleConfig config = new RoleConfig();
            this.txtName.Text = config.GetLogName();
            if (config.GetRePwdStatus() == "1")
            {
                this.txtPwd.Text = config.GetPassWord();
                this.chkRePwd.Checked = true;
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            string pwd = this.txtPwd.Text;
            if (name == "" || pwd == "")
            {
                MessageBox.Show("用户名和密码不能为空");
                return;
            }
            RoleConfig config = new RoleConfig();
            string result = config.CheckUser(name, pwd);
            if (result == "true")
            {
                lname = name;
                lpwd = pwd;
                config.SetLogName(name);
                if (this.chkRePwd.Checked)
                {
                    config.SetPassWord(pwd);
                    config.SetRePwdStatus();
                }
                else
                {
                    config.DeletePsd();
                    config.DeleteRePwdStatus();
                }
                if (this.chkAuto.Checked)
                {
                    config.SetAutoLogin(name);
                }
                else
                {
                    config.DeleteAutoLogin();
                }
                config.AddLog(name);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                if (result == "false")
                {
                    result = "用户名密码错误";
                }
                MessageBox.Show(result);
            }
        }

        private void chkAuto_CheckedChanged(object sender, EventArgs e)
        {
            //自动登录需要记住密码
            if (this.chkAuto.Checked)
            {
                this.chkRePwd.Checked = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnClose_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnClose.BackgroundImage = Properties.Resources.login_closed_hov;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            this.btnClose.BackgroundImage = Properties.Resources.login_closed;
        }
    }
}
