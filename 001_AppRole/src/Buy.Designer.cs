namespace AppRole
{
    partial class Buy
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblMsg2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnBuy = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.lblNum = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Location = new System.Drawing.Point(141, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "程序名";
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::AppRole.Properties.Resources.login_closed;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Location = new System.Drawing.Point(443, 1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(26, 17);
            this.btnClose.TabIndex = 4;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(79, 48);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(58, 58);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.DarkBlue;
            this.label6.Location = new System.Drawing.Point(144, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 15);
            this.label6.TabIndex = 7;
            this.label6.Text = "1.0";
            // 
            // lblMsg2
            // 
            this.lblMsg2.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblMsg2.Location = new System.Drawing.Point(112, 178);
            this.lblMsg2.Name = "lblMsg2";
            this.lblMsg2.Size = new System.Drawing.Size(153, 12);
            this.lblMsg2.TabIndex = 8;
            this.lblMsg2.Text = "本产品，请选择以下操作。";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(476, 277);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 0;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblMsg.Location = new System.Drawing.Point(112, 141);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(47, 12);
            this.lblMsg.TabIndex = 9;
            this.lblMsg.Text = "xxxxx：";
            // 
            // btnBuy
            // 
            this.btnBuy.BackgroundImage = global::AppRole.Properties.Resources.btn_buy1;
            this.btnBuy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnBuy.FlatAppearance.BorderSize = 0;
            this.btnBuy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuy.Location = new System.Drawing.Point(106, 202);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new System.Drawing.Size(107, 27);
            this.btnBuy.TabIndex = 2;
            this.btnBuy.UseVisualStyleBackColor = true;
            this.btnBuy.MouseLeave += new System.EventHandler(this.btnBuy_MouseLeave);
            this.btnBuy.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnBuy_MouseMove);
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.BackgroundImage = global::AppRole.Properties.Resources.btn_act1;
            this.btnActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnActivate.FlatAppearance.BorderSize = 0;
            this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnActivate.Location = new System.Drawing.Point(267, 202);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(107, 27);
            this.btnActivate.TabIndex = 3;
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.MouseLeave += new System.EventHandler(this.btnActivate_MouseLeave);
            this.btnActivate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnActivate_MouseMove);
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // lblNum
            // 
            this.lblNum.BackColor = System.Drawing.Color.Transparent;
            this.lblNum.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblNum.ForeColor = System.Drawing.Color.Red;
            this.lblNum.Location = new System.Drawing.Point(160, 155);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new System.Drawing.Size(36, 16);
            this.lblNum.TabIndex = 11;
            this.lblNum.Text = "7";
            this.lblNum.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label2.Location = new System.Drawing.Point(133, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "您的";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(194, 160);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(244, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "天试用期已经结束！如需继续使用";
            // 
            // Buy
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::AppRole.Properties.Resources.buy_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(475, 301);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblNum);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnBuy);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lblMsg2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(475, 301);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(475, 301);
            this.Name = "Buy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "购买与激活";
            this.Load += new System.EventHandler(this.Buy_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Buy_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Buy_MouseDown);
            this.Resize += new System.EventHandler(this.Buy_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Buy_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblMsg2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnBuy;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Label lblNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
    }
}
