/*
 * A fixed-size, borderless dialog that RoleConfig.Start opens when the server reports zero free
 * time for the user. On load it fills its labels from the static RoleConfig settings, the stored
 * login name and a counter fetched from the server. Left-button drags move the window, and hover
 * handlers swap the button images. Paint and Resize both clip the window through RoleConfig.Type.
 * The Buy button opens the purchase page through RoleConfig.Buy, and the Activate button runs
 * Activate1, whose result sets this form's DialogResult, which Start turns into a status.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AppRole
{
    public partial class Buy : Form
    {

        /// <summary>
        /// Cursor position measured from the form's top-left corner, taken when the left button
        /// goes down and reused on every move so that point stays under the cursor.
        /// </summary>
        private Point offset;
        public Buy()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Buy_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                Point p = this.PointToScreen(e.Location);
                // With no border the client origin is the form origin: form at (100,100) and a
                // click at (20,10) gives offset (20,10), so a cursor moved to (300,200) puts the
                // form at (280,190).
                this.offset = new Point(p.X-this.Left,p.Y - this.Top);
            }
        }

        private void Buy_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point p = Control.MousePosition;
                this.Location = new Point(p.X - this.offset.X, p.Y - this.offset.Y);
            }
        }

        private void btnClose_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnClose.BackgroundImage = Properties.Resources.login_closed_hov;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            this.btnClose.BackgroundImage = Properties.Resources.login_closed;
        }

        private void Buy_Load(object sender, EventArgs e)
        {
            // Resets the size to the designer's fixed 475x301 so the clipping region from Type
            // fits the window.
            this.Width = 475;
            this.Height = 301;
            this.label1.Text = RoleConfig.AppName;
            this.label6.Text = RoleConfig.Version;
            if(System.IO.File.Exists(RoleConfig.ImgPath))
            {
                this.pictureBox1.Image = Image.FromFile(RoleConfig.ImgPath);
            }
            RoleConfig config = new RoleConfig();
            this.lblMsg.Text = config.GetLogName()+":";
            // GetLimit returns -1 when the server call or the number conversion fails, so this
            // label can show -1.
            this.lblNum.Text = RoleConfig.GetLimit().ToString();
        }
    
        private void Buy_Paint(object sender, PaintEventArgs e)
        {
            RoleConfig config = new RoleConfig();
            // Rebuilt on every paint and resize so the chamfered region always follows the current
            // size.
            config.Type(this, 4, 0.018);
        }

        private void Buy_Resize(object sender, EventArgs e)
        {
            RoleConfig config = new RoleConfig();
            config.Type(this, 4, 0.018);
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            RoleConfig config = new RoleConfig();
            // Sends the name and password held in Login's static fields to the purchase page, and
            // nothing is checked here.
            config.Buy(Login.lname, Login.lpwd);
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Setting OK first on a modal dialog closes it after this handler returns, unless a
            // later step changes the value.
            this.DialogResult = DialogResult.OK;
            Activate1 act = new Activate1();
            act.ShowDialog();
            if(act.DialogResult == DialogResult.OK)
            {
                this.DialogResult = DialogResult.OK;
            }
            if(act.DialogResult == DialogResult.Cancel)
            {
                // A cancelled activation resets the result to None, which keeps this dialog open.
                // Any result other than OK or Cancel leaves OK, so the form closes.
                this.DialogResult = DialogResult.None;
            }
        }

        private void btnBuy_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnBuy.BackgroundImage = Properties.Resources.btn_buy2;
        }

        private void btnBuy_MouseLeave(object sender, EventArgs e)
        {
            this.btnBuy.BackgroundImage = Properties.Resources.btn_buy1;
        }

        private void btnActivate_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnActivate.BackgroundImage = Properties.Resources.btn_act2;
        }

        private void btnActivate_MouseLeave(object sender, EventArgs e)
        {
            this.btnActivate.BackgroundImage = Properties.Resources.btn_act1;
        }
    
    }
}
