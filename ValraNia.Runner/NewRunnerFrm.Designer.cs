namespace ValraNia.Runner
{
    partial class NewRunnerFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelTitle = new System.Windows.Forms.Panel();
            this.lblPutOff = new System.Windows.Forms.Label();
            this.lblAppName = new System.Windows.Forms.Label();
            this.circularPictureBoxAppImg = new ValraNia.TWinControls.TWinPictureBox.CircularPictureBox();
            this.panelTime = new System.Windows.Forms.Panel();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblAppTimeText = new System.Windows.Forms.Label();
            this.lblOrderTimeText = new System.Windows.Forms.Label();
            this.lblAppTime = new System.Windows.Forms.Label();
            this.lblOrderTime = new System.Windows.Forms.Label();
            this.panelFlow = new System.Windows.Forms.Panel();
            this.lblFlowName = new System.Windows.Forms.Label();
            this.lblPoint = new System.Windows.Forms.Label();
            this.lblRunning = new System.Windows.Forms.Label();
            this.panelOrder = new System.Windows.Forms.Panel();
            this.lblFocus = new System.Windows.Forms.Label();
            this.lblOrderName = new System.Windows.Forms.Label();
            this.lblOrderLine = new System.Windows.Forms.Label();
            this.panelStop = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circularPictureBoxAppImg)).BeginInit();
            this.panelTime.SuspendLayout();
            this.panelFlow.SuspendLayout();
            this.panelOrder.SuspendLayout();
            this.panelStop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.lblPutOff);
            this.panelTitle.Controls.Add(this.lblAppName);
            this.panelTitle.Controls.Add(this.circularPictureBoxAppImg);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.MaximumSize = new System.Drawing.Size(280, 56);
            this.panelTitle.MinimumSize = new System.Drawing.Size(280, 56);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(280, 56);
            this.panelTitle.TabIndex = 0;
            // 
            // lblPutOff
            // 
            this.lblPutOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPutOff.AutoSize = true;
            this.lblPutOff.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.lblPutOff.Location = new System.Drawing.Point(199, 18);
            this.lblPutOff.Name = "lblPutOff";
            this.lblPutOff.Size = new System.Drawing.Size(69, 20);
            this.lblPutOff.TabIndex = 2;
            this.lblPutOff.Text = "收起浮窗";
            this.lblPutOff.Click += new System.EventHandler(this.lblPutOff_Click);
            // 
            // lblAppName
            // 
            this.lblAppName.AutoSize = true;
            this.lblAppName.Location = new System.Drawing.Point(48, 18);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(69, 20);
            this.lblAppName.TabIndex = 1;
            this.lblAppName.Text = "应用名称";
            // 
            // circularPictureBoxAppImg
            // 
            this.circularPictureBoxAppImg.BorderCapStyle = System.Drawing.Drawing2D.DashCap.Flat;
            this.circularPictureBoxAppImg.BorderColor = System.Drawing.Color.White;
            this.circularPictureBoxAppImg.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.circularPictureBoxAppImg.BorderLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.circularPictureBoxAppImg.BorderSize = 0;
            this.circularPictureBoxAppImg.GradientAngle = 100F;
            this.circularPictureBoxAppImg.Image = global::ValraNia.Runner.Properties.Resources.img_appicon_magicbox;
            this.circularPictureBoxAppImg.Location = new System.Drawing.Point(10, 12);
            this.circularPictureBoxAppImg.Name = "circularPictureBoxAppImg";
            this.circularPictureBoxAppImg.Size = new System.Drawing.Size(32, 32);
            this.circularPictureBoxAppImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.circularPictureBoxAppImg.TabIndex = 0;
            this.circularPictureBoxAppImg.TabStop = false;
            // 
            // panelTime
            // 
            this.panelTime.Controls.Add(this.lblLine);
            this.panelTime.Controls.Add(this.lblAppTimeText);
            this.panelTime.Controls.Add(this.lblOrderTimeText);
            this.panelTime.Controls.Add(this.lblAppTime);
            this.panelTime.Controls.Add(this.lblOrderTime);
            this.panelTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTime.Location = new System.Drawing.Point(0, 56);
            this.panelTime.MaximumSize = new System.Drawing.Size(280, 72);
            this.panelTime.MinimumSize = new System.Drawing.Size(280, 72);
            this.panelTime.Name = "panelTime";
            this.panelTime.Size = new System.Drawing.Size(280, 72);
            this.panelTime.TabIndex = 1;
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblLine.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.lblLine.Location = new System.Drawing.Point(135, 22);
            this.lblLine.Margin = new System.Windows.Forms.Padding(0);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(2, 40);
            this.lblLine.TabIndex = 4;
            // 
            // lblAppTimeText
            // 
            this.lblAppTimeText.AutoSize = true;
            this.lblAppTimeText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.lblAppTimeText.Location = new System.Drawing.Point(155, 46);
            this.lblAppTimeText.Name = "lblAppTimeText";
            this.lblAppTimeText.Size = new System.Drawing.Size(69, 20);
            this.lblAppTimeText.TabIndex = 3;
            this.lblAppTimeText.Text = "应用耗时";
            // 
            // lblOrderTimeText
            // 
            this.lblOrderTimeText.AutoSize = true;
            this.lblOrderTimeText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.lblOrderTimeText.Location = new System.Drawing.Point(22, 46);
            this.lblOrderTimeText.Name = "lblOrderTimeText";
            this.lblOrderTimeText.Size = new System.Drawing.Size(99, 20);
            this.lblOrderTimeText.TabIndex = 2;
            this.lblOrderTimeText.Text = "当前指令耗时";
            // 
            // lblAppTime
            // 
            this.lblAppTime.AutoSize = true;
            this.lblAppTime.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.lblAppTime.Location = new System.Drawing.Point(155, 14);
            this.lblAppTime.Name = "lblAppTime";
            this.lblAppTime.Size = new System.Drawing.Size(76, 31);
            this.lblAppTime.TabIndex = 1;
            this.lblAppTime.Text = "00:00";
            // 
            // lblOrderTime
            // 
            this.lblOrderTime.AutoSize = true;
            this.lblOrderTime.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.lblOrderTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.lblOrderTime.Location = new System.Drawing.Point(22, 14);
            this.lblOrderTime.Name = "lblOrderTime";
            this.lblOrderTime.Size = new System.Drawing.Size(76, 31);
            this.lblOrderTime.TabIndex = 0;
            this.lblOrderTime.Text = "00:00";
            // 
            // panelFlow
            // 
            this.panelFlow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.panelFlow.Controls.Add(this.lblFlowName);
            this.panelFlow.Controls.Add(this.lblPoint);
            this.panelFlow.Controls.Add(this.lblRunning);
            this.panelFlow.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFlow.Location = new System.Drawing.Point(0, 128);
            this.panelFlow.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.panelFlow.MaximumSize = new System.Drawing.Size(280, 40);
            this.panelFlow.MinimumSize = new System.Drawing.Size(280, 40);
            this.panelFlow.Name = "panelFlow";
            this.panelFlow.Size = new System.Drawing.Size(280, 40);
            this.panelFlow.TabIndex = 2;
            // 
            // lblFlowName
            // 
            this.lblFlowName.AutoSize = true;
            this.lblFlowName.ForeColor = System.Drawing.Color.White;
            this.lblFlowName.Location = new System.Drawing.Point(205, 10);
            this.lblFlowName.Name = "lblFlowName";
            this.lblFlowName.Size = new System.Drawing.Size(54, 20);
            this.lblFlowName.TabIndex = 1;
            this.lblFlowName.Text = "主流程";
            // 
            // lblPoint
            // 
            this.lblPoint.AutoSize = true;
            this.lblPoint.Font = new System.Drawing.Font("微软雅黑", 30F);
            this.lblPoint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(227)))), ((int)(((byte)(194)))));
            this.lblPoint.Location = new System.Drawing.Point(182, -14);
            this.lblPoint.Name = "lblPoint";
            this.lblPoint.Size = new System.Drawing.Size(40, 65);
            this.lblPoint.TabIndex = 2;
            this.lblPoint.Text = "·";
            // 
            // lblRunning
            // 
            this.lblRunning.AutoSize = true;
            this.lblRunning.ForeColor = System.Drawing.Color.White;
            this.lblRunning.Location = new System.Drawing.Point(22, 10);
            this.lblRunning.Name = "lblRunning";
            this.lblRunning.Size = new System.Drawing.Size(69, 20);
            this.lblRunning.TabIndex = 0;
            this.lblRunning.Text = "正在执行";
            // 
            // panelOrder
            // 
            this.panelOrder.Controls.Add(this.lblFocus);
            this.panelOrder.Controls.Add(this.lblOrderName);
            this.panelOrder.Controls.Add(this.lblOrderLine);
            this.panelOrder.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOrder.Location = new System.Drawing.Point(0, 168);
            this.panelOrder.MaximumSize = new System.Drawing.Size(280, 40);
            this.panelOrder.MinimumSize = new System.Drawing.Size(280, 40);
            this.panelOrder.Name = "panelOrder";
            this.panelOrder.Size = new System.Drawing.Size(280, 40);
            this.panelOrder.TabIndex = 3;
            // 
            // lblFocus
            // 
            this.lblFocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFocus.AutoSize = true;
            this.lblFocus.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblFocus.Location = new System.Drawing.Point(264, 10);
            this.lblFocus.Name = "lblFocus";
            this.lblFocus.Size = new System.Drawing.Size(0, 20);
            this.lblFocus.TabIndex = 2;
            // 
            // lblOrderName
            // 
            this.lblOrderName.AutoSize = true;
            this.lblOrderName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblOrderName.Location = new System.Drawing.Point(72, 10);
            this.lblOrderName.Name = "lblOrderName";
            this.lblOrderName.Size = new System.Drawing.Size(77, 20);
            this.lblOrderName.TabIndex = 1;
            this.lblOrderName.Text = "                 ";
            // 
            // lblOrderLine
            // 
            this.lblOrderLine.AutoSize = true;
            this.lblOrderLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(158)))), ((int)(((byte)(158)))));
            this.lblOrderLine.Location = new System.Drawing.Point(39, 10);
            this.lblOrderLine.Name = "lblOrderLine";
            this.lblOrderLine.Size = new System.Drawing.Size(17, 20);
            this.lblOrderLine.TabIndex = 0;
            this.lblOrderLine.Text = "  ";
            // 
            // panelStop
            // 
            this.panelStop.Controls.Add(this.btnStop);
            this.panelStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStop.Location = new System.Drawing.Point(0, 208);
            this.panelStop.Name = "panelStop";
            this.panelStop.Size = new System.Drawing.Size(280, 52);
            this.panelStop.TabIndex = 4;
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.White;
            this.btnStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(246)))), ((int)(((byte)(245)))));
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnStop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.btnStop.Image = global::ValraNia.Runner.Properties.Resources.img_stop;
            this.btnStop.Location = new System.Drawing.Point(0, 0);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(280, 52);
            this.btnStop.TabIndex = 0;
            this.btnStop.Text = "停止运行";
            this.btnStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // NewRunnerFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(280, 260);
            this.Controls.Add(this.panelStop);
            this.Controls.Add(this.panelOrder);
            this.Controls.Add(this.panelFlow);
            this.Controls.Add(this.panelTime);
            this.Controls.Add(this.panelTitle);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximumSize = new System.Drawing.Size(280, 260);
            this.MinimumSize = new System.Drawing.Size(280, 260);
            this.Name = "NewRunnerFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "运行器";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.NewRunnerFrm_Load);
            this.Shown += new System.EventHandler(this.NewRunnerFrm_Shown);
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circularPictureBoxAppImg)).EndInit();
            this.panelTime.ResumeLayout(false);
            this.panelTime.PerformLayout();
            this.panelFlow.ResumeLayout(false);
            this.panelFlow.PerformLayout();
            this.panelOrder.ResumeLayout(false);
            this.panelOrder.PerformLayout();
            this.panelStop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Panel panelTime;
        private System.Windows.Forms.Panel panelFlow;
        private System.Windows.Forms.Panel panelOrder;
        private System.Windows.Forms.Panel panelStop;
        private ValraNia.TWinControls.TWinPictureBox.CircularPictureBox circularPictureBoxAppImg;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Label lblPutOff;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblAppTimeText;
        private System.Windows.Forms.Label lblOrderTimeText;
        private System.Windows.Forms.Label lblAppTime;
        private System.Windows.Forms.Label lblOrderTime;
        private System.Windows.Forms.Label lblRunning;
        private System.Windows.Forms.Label lblPoint;
        private System.Windows.Forms.Label lblFlowName;
        private System.Windows.Forms.Label lblOrderLine;
        private System.Windows.Forms.Label lblOrderName;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lblFocus;
    }
}
