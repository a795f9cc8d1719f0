namespace ValraNia.Selector
{
    partial class FormWeb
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.split = new System.Windows.Forms.SplitContainer();
            this.picSetup = new System.Windows.Forms.PictureBox();
            this.panelUrl = new System.Windows.Forms.Panel();
            this.picGO = new System.Windows.Forms.PictureBox();
            this.picForward = new System.Windows.Forms.PictureBox();
            this.picRefresh = new System.Windows.Forms.PictureBox();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.txtUrl = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.split)).BeginInit();
            this.split.Panel1.SuspendLayout();
            this.split.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picForward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            this.SuspendLayout();
            // 
            // split
            // 
            this.split.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.split.IsSplitterFixed = true;
            this.split.Location = new System.Drawing.Point(0, 0);
            this.split.Name = "split";
            this.split.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // split.Panel1
            // 
            this.split.Panel1.BackColor = System.Drawing.Color.White;
            this.split.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.split.Panel1.Controls.Add(this.picSetup);
            this.split.Panel1.Controls.Add(this.panelUrl);
            this.split.Panel1.Controls.Add(this.picGO);
            this.split.Panel1.Controls.Add(this.picForward);
            this.split.Panel1.Controls.Add(this.picRefresh);
            this.split.Panel1.Controls.Add(this.picBack);
            this.split.Panel1.Controls.Add(this.txtUrl);
            // 
            // split.Panel2
            // 
            this.split.Panel2.BackColor = System.Drawing.Color.White;
            this.split.Size = new System.Drawing.Size(1978, 1344);
            this.split.SplitterDistance = 659;
            this.split.TabIndex = 0;
            // 
            // picSetup
            // 
            this.picSetup.Cursor = System.Windows.Forms.Cursors.Default;
            this.picSetup.Image = global::ValraNia.Selector.Resource.setup;
            this.picSetup.Location = new System.Drawing.Point(1533, 10);
            this.picSetup.Name = "picSetup";
            this.picSetup.Size = new System.Drawing.Size(24, 24);
            this.picSetup.TabIndex = 6;
            this.picSetup.TabStop = false;
            this.picSetup.Click += new System.EventHandler(this.picSetup_Click);
            this.picSetup.MouseEnter += new System.EventHandler(this.picSetup_MouseEnter);
            this.picSetup.MouseLeave += new System.EventHandler(this.picSetup_MouseLeave);
            // 
            // panelUrl
            // 
            this.panelUrl.Location = new System.Drawing.Point(1582, 13);
            this.panelUrl.Name = "panelUrl";
            this.panelUrl.Size = new System.Drawing.Size(200, 27);
            this.panelUrl.TabIndex = 5;
            // 
            // picGO
            // 
            this.picGO.Cursor = System.Windows.Forms.Cursors.Default;
            this.picGO.Image = global::ValraNia.Selector.Resource.arrow;
            this.picGO.Location = new System.Drawing.Point(1486, 10);
            this.picGO.Name = "picGO";
            this.picGO.Size = new System.Drawing.Size(24, 24);
            this.picGO.TabIndex = 4;
            this.picGO.TabStop = false;
            this.picGO.Click += new System.EventHandler(this.picGO_Click);
            this.picGO.MouseEnter += new System.EventHandler(this.picGO_MouseEnter);
            this.picGO.MouseLeave += new System.EventHandler(this.picGO_MouseLeave);
            // 
            // picForward
            // 
            this.picForward.Image = global::ValraNia.Selector.Resource.forward;
            this.picForward.Location = new System.Drawing.Point(101, 11);
            this.picForward.Name = "forward";
            this.picForward.Size = new System.Drawing.Size(24, 24);
            this.picForward.TabIndex = 3;
            this.picForward.TabStop = false;
            this.picForward.Click += new System.EventHandler(this.picForward_Click);
            this.picForward.MouseEnter += new System.EventHandler(this.picForward_MouseEnter);
            this.picForward.MouseLeave += new System.EventHandler(this.picForward_MouseLeave);
            // 
            // picRefresh
            // 
            this.picRefresh.BackColor = System.Drawing.Color.White;
            this.picRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picRefresh.Cursor = System.Windows.Forms.Cursors.Default;
            this.picRefresh.Image = global::ValraNia.Selector.Resource.refresh;
            this.picRefresh.Location = new System.Drawing.Point(169, 10);
            this.picRefresh.Margin = new System.Windows.Forms.Padding(0);
            this.picRefresh.Name = "picRefresh";
            this.picRefresh.Size = new System.Drawing.Size(24, 24);
            this.picRefresh.TabIndex = 2;
            this.picRefresh.TabStop = false;
            this.picRefresh.Click += new System.EventHandler(this.picRefresh_Click);
            this.picRefresh.MouseEnter += new System.EventHandler(this.picRefresh_MouseEnter);
            this.picRefresh.MouseLeave += new System.EventHandler(this.picRefresh_MouseLeave);
            // 
            // picBack
            // 
            this.picBack.Image = global::ValraNia.Selector.Resource.back;
            this.picBack.Location = new System.Drawing.Point(33, 11);
            this.picBack.Name = "back";
            this.picBack.Size = new System.Drawing.Size(24, 24);
            this.picBack.TabIndex = 1;
            this.picBack.TabStop = false;
            this.picBack.Click += new System.EventHandler(this.picBack_Click);
            this.picBack.MouseEnter += new System.EventHandler(this.picBack_MouseEnter);
            this.picBack.MouseLeave += new System.EventHandler(this.picBack_MouseLeave);
            // 
            // txtUrl
            // 
            this.txtUrl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.txtUrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUrl.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtUrl.Location = new System.Drawing.Point(240, 10);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(1214, 30);
            this.txtUrl.TabIndex = 1;
            this.txtUrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUrl_KeyDown);
            // 
            // FormWeb
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1978, 1344);
            this.Controls.Add(this.split);
            this.Icon = global::ValraNia.Selector.Resource.browser;
            this.Name = "FormWeb";
            this.Text = "网页";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormWeb_FormClosing);
            this.Load += new System.EventHandler(this.FormWeb_Load);
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.split)).EndInit();
            this.split.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picForward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer split;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.PictureBox picForward;
        private System.Windows.Forms.PictureBox picRefresh;
        private System.Windows.Forms.PictureBox picBack;
        private System.Windows.Forms.PictureBox picGO;
        private System.Windows.Forms.Panel panelUrl;
        private System.Windows.Forms.PictureBox picSetup;
    }
}
