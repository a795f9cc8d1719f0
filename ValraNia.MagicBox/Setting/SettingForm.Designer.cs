namespace ValraNia.MagicBox.Setting
{
    partial class SettingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panelFill = new System.Windows.Forms.Panel();
            this.panelUserControl = new System.Windows.Forms.Panel();
            this.panelTab = new System.Windows.Forms.Panel();
            this.panelAbout = new System.Windows.Forms.Panel();
            this.btnAbout = new System.Windows.Forms.Button();
            this.panelLeft4 = new System.Windows.Forms.Panel();
            this.panelCommunicateUs = new System.Windows.Forms.Panel();
            this.btnCommunicateUs = new System.Windows.Forms.Button();
            this.panelLeft3 = new System.Windows.Forms.Panel();
            this.panelAccountInfo = new System.Windows.Forms.Panel();
            this.btnAccountInfo = new System.Windows.Forms.Button();
            this.panelLeft2 = new System.Windows.Forms.Panel();
            this.panelNormal = new System.Windows.Forms.Panel();
            this.btnNormal = new System.Windows.Forms.Button();
            this.panelLeft1 = new System.Windows.Forms.Panel();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.panelFill.SuspendLayout();
            this.panelTab.SuspendLayout();
            this.panelAbout.SuspendLayout();
            this.panelCommunicateUs.SuspendLayout();
            this.panelAccountInfo.SuspendLayout();
            this.panelNormal.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.LightGray;
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.MaximumSize = new System.Drawing.Size(0, 1);
            this.panelTop.MinimumSize = new System.Drawing.Size(0, 1);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(800, 1);
            this.panelTop.TabIndex = 0;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.LightGray;
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 499);
            this.panelBottom.MaximumSize = new System.Drawing.Size(0, 1);
            this.panelBottom.MinimumSize = new System.Drawing.Size(0, 1);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(800, 1);
            this.panelBottom.TabIndex = 1;
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.LightGray;
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 1);
            this.panelLeft.MaximumSize = new System.Drawing.Size(1, 0);
            this.panelLeft.MinimumSize = new System.Drawing.Size(1, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(1, 498);
            this.panelLeft.TabIndex = 2;
            // 
            // panelRight
            // 
            this.panelRight.BackColor = System.Drawing.Color.LightGray;
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(799, 1);
            this.panelRight.MaximumSize = new System.Drawing.Size(1, 0);
            this.panelRight.MinimumSize = new System.Drawing.Size(1, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(1, 498);
            this.panelRight.TabIndex = 3;
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.White;
            this.panelTitle.Controls.Add(this.pictureBoxClose);
            this.panelTitle.Controls.Add(this.lblTitle);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(1, 1);
            this.panelTitle.MaximumSize = new System.Drawing.Size(0, 36);
            this.panelTitle.MinimumSize = new System.Drawing.Size(0, 36);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.panelTitle.Size = new System.Drawing.Size(798, 36);
            this.panelTitle.TabIndex = 4;
            this.panelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseDown);
            this.panelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitle_MouseMove);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxClose.Image = global::ValraNia.MagicBox.Properties.Resources.ic_sys_close;
            this.pictureBoxClose.Location = new System.Drawing.Point(759, 0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(24, 36);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 1;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑 Light", 10F);
            this.lblTitle.Location = new System.Drawing.Point(3, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(44, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "设置";
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.panelUserControl);
            this.panelFill.Controls.Add(this.panelTab);
            this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFill.Location = new System.Drawing.Point(1, 37);
            this.panelFill.Name = "panelFill";
            this.panelFill.Size = new System.Drawing.Size(798, 462);
            this.panelFill.TabIndex = 5;
            // 
            // panelUserControl
            // 
            this.panelUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUserControl.Location = new System.Drawing.Point(200, 0);
            this.panelUserControl.Name = "panelUserControl";
            this.panelUserControl.Size = new System.Drawing.Size(598, 462);
            this.panelUserControl.TabIndex = 1;
            // 
            // panelTab
            // 
            this.panelTab.Controls.Add(this.panelAbout);
            this.panelTab.Controls.Add(this.panelCommunicateUs);
            this.panelTab.Controls.Add(this.panelAccountInfo);
            this.panelTab.Controls.Add(this.panelNormal);
            this.panelTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTab.Location = new System.Drawing.Point(0, 0);
            this.panelTab.MaximumSize = new System.Drawing.Size(200, 0);
            this.panelTab.MinimumSize = new System.Drawing.Size(200, 0);
            this.panelTab.Name = "panelTab";
            this.panelTab.Size = new System.Drawing.Size(200, 462);
            this.panelTab.TabIndex = 0;
            // 
            // panelAbout
            // 
            this.panelAbout.Controls.Add(this.btnAbout);
            this.panelAbout.Controls.Add(this.panelLeft4);
            this.panelAbout.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAbout.Location = new System.Drawing.Point(0, 108);
            this.panelAbout.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.panelAbout.MaximumSize = new System.Drawing.Size(0, 36);
            this.panelAbout.MinimumSize = new System.Drawing.Size(0, 36);
            this.panelAbout.Name = "panelAbout";
            this.panelAbout.Size = new System.Drawing.Size(200, 36);
            this.panelAbout.TabIndex = 3;
            // 
            // btnAbout
            // 
            this.btnAbout.BackColor = System.Drawing.Color.White;
            this.btnAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAbout.FlatAppearance.BorderSize = 0;
            this.btnAbout.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnAbout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbout.Font = new System.Drawing.Font("微软雅黑 Light", 11F);
            this.btnAbout.Location = new System.Drawing.Point(4, 0);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(196, 36);
            this.btnAbout.TabIndex = 1;
            this.btnAbout.Text = "关于";
            this.btnAbout.UseVisualStyleBackColor = false;
            this.btnAbout.Click += new System.EventHandler(this.Button_Click);
            this.btnAbout.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.btnAbout.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            // 
            // panelLeft4
            // 
            this.panelLeft4.BackColor = System.Drawing.Color.White;
            this.panelLeft4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft4.Location = new System.Drawing.Point(0, 0);
            this.panelLeft4.Name = "panelLeft4";
            this.panelLeft4.Size = new System.Drawing.Size(4, 36);
            this.panelLeft4.TabIndex = 0;
            // 
            // panelCommunicateUs
            // 
            this.panelCommunicateUs.Controls.Add(this.btnCommunicateUs);
            this.panelCommunicateUs.Controls.Add(this.panelLeft3);
            this.panelCommunicateUs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCommunicateUs.Location = new System.Drawing.Point(0, 72);
            this.panelCommunicateUs.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.panelCommunicateUs.MaximumSize = new System.Drawing.Size(0, 36);
            this.panelCommunicateUs.MinimumSize = new System.Drawing.Size(0, 36);
            this.panelCommunicateUs.Name = "panelCommunicateUs";
            this.panelCommunicateUs.Size = new System.Drawing.Size(200, 36);
            this.panelCommunicateUs.TabIndex = 2;
            // 
            // btnCommunicateUs
            // 
            this.btnCommunicateUs.BackColor = System.Drawing.Color.White;
            this.btnCommunicateUs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCommunicateUs.FlatAppearance.BorderSize = 0;
            this.btnCommunicateUs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnCommunicateUs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnCommunicateUs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCommunicateUs.Font = new System.Drawing.Font("微软雅黑 Light", 11F);
            this.btnCommunicateUs.Location = new System.Drawing.Point(4, 0);
            this.btnCommunicateUs.Name = "btnCommunicateUs";
            this.btnCommunicateUs.Size = new System.Drawing.Size(196, 36);
            this.btnCommunicateUs.TabIndex = 1;
            this.btnCommunicateUs.Text = "联系我们";
            this.btnCommunicateUs.UseVisualStyleBackColor = false;
            this.btnCommunicateUs.Click += new System.EventHandler(this.Button_Click);
            this.btnCommunicateUs.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.btnCommunicateUs.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            // 
            // panelLeft3
            // 
            this.panelLeft3.BackColor = System.Drawing.Color.White;
            this.panelLeft3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft3.Location = new System.Drawing.Point(0, 0);
            this.panelLeft3.Name = "panelLeft3";
            this.panelLeft3.Size = new System.Drawing.Size(4, 36);
            this.panelLeft3.TabIndex = 0;
            // 
            // panelAccountInfo
            // 
            this.panelAccountInfo.Controls.Add(this.btnAccountInfo);
            this.panelAccountInfo.Controls.Add(this.panelLeft2);
            this.panelAccountInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAccountInfo.Location = new System.Drawing.Point(0, 36);
            this.panelAccountInfo.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.panelAccountInfo.MaximumSize = new System.Drawing.Size(0, 36);
            this.panelAccountInfo.MinimumSize = new System.Drawing.Size(0, 36);
            this.panelAccountInfo.Name = "panelAccountInfo";
            this.panelAccountInfo.Size = new System.Drawing.Size(200, 36);
            this.panelAccountInfo.TabIndex = 1;
            // 
            // btnAccountInfo
            // 
            this.btnAccountInfo.BackColor = System.Drawing.Color.White;
            this.btnAccountInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAccountInfo.FlatAppearance.BorderSize = 0;
            this.btnAccountInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnAccountInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnAccountInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAccountInfo.Font = new System.Drawing.Font("微软雅黑 Light", 11F);
            this.btnAccountInfo.Location = new System.Drawing.Point(4, 0);
            this.btnAccountInfo.Name = "btnAccountInfo";
            this.btnAccountInfo.Size = new System.Drawing.Size(196, 36);
            this.btnAccountInfo.TabIndex = 1;
            this.btnAccountInfo.Text = "账号信息";
            this.btnAccountInfo.UseVisualStyleBackColor = false;
            this.btnAccountInfo.Click += new System.EventHandler(this.Button_Click);
            this.btnAccountInfo.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.btnAccountInfo.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            // 
            // panelLeft2
            // 
            this.panelLeft2.BackColor = System.Drawing.Color.White;
            this.panelLeft2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft2.Location = new System.Drawing.Point(0, 0);
            this.panelLeft2.Name = "panelLeft2";
            this.panelLeft2.Size = new System.Drawing.Size(4, 36);
            this.panelLeft2.TabIndex = 0;
            // 
            // panelNormal
            // 
            this.panelNormal.Controls.Add(this.btnNormal);
            this.panelNormal.Controls.Add(this.panelLeft1);
            this.panelNormal.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNormal.Location = new System.Drawing.Point(0, 0);
            this.panelNormal.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.panelNormal.MaximumSize = new System.Drawing.Size(0, 36);
            this.panelNormal.MinimumSize = new System.Drawing.Size(0, 36);
            this.panelNormal.Name = "panelNormal";
            this.panelNormal.Size = new System.Drawing.Size(200, 36);
            this.panelNormal.TabIndex = 0;
            // 
            // btnNormal
            // 
            this.btnNormal.BackColor = System.Drawing.Color.White;
            this.btnNormal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNormal.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnNormal.FlatAppearance.BorderSize = 0;
            this.btnNormal.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnNormal.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnNormal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNormal.Font = new System.Drawing.Font("微软雅黑 Light", 11F);
            this.btnNormal.Location = new System.Drawing.Point(4, 0);
            this.btnNormal.Name = "btnNormal";
            this.btnNormal.Size = new System.Drawing.Size(196, 36);
            this.btnNormal.TabIndex = 1;
            this.btnNormal.Text = "常规";
            this.btnNormal.UseVisualStyleBackColor = false;
            this.btnNormal.Click += new System.EventHandler(this.Button_Click);
            this.btnNormal.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.btnNormal.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            // 
            // panelLeft1
            // 
            this.panelLeft1.BackColor = System.Drawing.Color.White;
            this.panelLeft1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft1.Location = new System.Drawing.Point(0, 0);
            this.panelLeft1.Name = "panelLeft1";
            this.panelLeft1.Size = new System.Drawing.Size(4, 36);
            this.panelLeft1.TabIndex = 0;
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SettingForm";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.panelFill.ResumeLayout(false);
            this.panelTab.ResumeLayout(false);
            this.panelAbout.ResumeLayout(false);
            this.panelCommunicateUs.ResumeLayout(false);
            this.panelAccountInfo.ResumeLayout(false);
            this.panelNormal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.Panel panelTab;
        private System.Windows.Forms.Panel panelNormal;
        private System.Windows.Forms.Panel panelLeft1;
        private System.Windows.Forms.Button btnNormal;
        private System.Windows.Forms.Panel panelAbout;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Panel panelLeft4;
        private System.Windows.Forms.Panel panelCommunicateUs;
        private System.Windows.Forms.Button btnCommunicateUs;
        private System.Windows.Forms.Panel panelLeft3;
        private System.Windows.Forms.Panel panelAccountInfo;
        private System.Windows.Forms.Button btnAccountInfo;
        private System.Windows.Forms.Panel panelLeft2;
        private System.Windows.Forms.Panel panelUserControl;
    }
}
