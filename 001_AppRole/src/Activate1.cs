using System;
using System.Windows.Forms;

namespace AppRole
{
    public partial class Activate1 : Form
    {
        public Activate1()
        {
            InitializeComponent();
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            string sn = this.txtSn.Text.Trim();
            if (sn == "")
            {
                MessageBox.Show("请输入序列号");
                return;
            }
            RoleConfig config = new RoleConfig();
            if (config.CheckSn(sn) == "1")
            {
                config.SetSn(sn);
                config.SetRole();
                config.AddCpuid();
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("激活失败");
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
