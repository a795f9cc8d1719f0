namespace ValraNia.MagicBox.Setting
{
    partial class ucNormal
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

        private void InitializeComponent()
        {
            this.panelAutoBegin = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.switchButtonCheck = new ValraNia.TWinControls.TWinSwicth.SwitchButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panelClosedOperation = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbCloseMainFrm = new ValraNia.TWinControls.TWinComboBox.TWinComboBox();
            this.btnSave = new ValraNia.TWinControls.TWinButton.TWinButton();
            this.panelAutoBegin.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAutoBegin
            // 
            this.panelAutoBegin.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panelAutoBegin.Controls.Add(this.lblStatus);
            this.panelAutoBegin.Controls.Add(this.switchButtonCheck);
            this.panelAutoBegin.Controls.Add(this.label1);
            this.panelAutoBegin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAutoBegin.Location = new System.Drawing.Point(0, 0);
            this.panelAutoBegin.Name = "panelAutoBegin";
            this.panelAutoBegin.Size = new System.Drawing.Size(598, 80);
            this.panelAutoBegin.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStatus.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.lblStatus.Location = new System.Drawing.Point(469, 35);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(54, 20);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "已关闭";
            // 
            // switchButtonCheck
            // 
            this.switchButtonCheck.BackColor = System.Drawing.Color.Transparent;
            this.switchButtonCheck.CheckedColor = System.Drawing.Color.FromArgb(3, 190, 124);
            this.switchButtonCheck.Location = new System.Drawing.Point(528, 35);
            this.switchButtonCheck.Name = "switchButtonCheck";
            this.switchButtonCheck.Size = new System.Drawing.Size(50, 20);
            this.switchButtonCheck.SwitchChecked = false;
            this.switchButtonCheck.TabIndex = 1;
            this.switchButtonCheck.UnCheckedColor = System.Drawing.Color.FromArgb(189, 189, 189);
            this.switchButtonCheck.SwitchCheckedChanged += new System.EventHandler(this.switchButtonCheck_SwitchCheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑 Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(41, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "开机后自动启动";
            // 
            // panelClosedOperation
            // 
            this.panelClosedOperation.BackColor = System.Drawing.Color.White;
            this.panelClosedOperation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelClosedOperation.Location = new System.Drawing.Point(0, 80);
            this.panelClosedOperation.Name = "panelClosedOperation";
            this.panelClosedOperation.Size = new System.Drawing.Size(598, 20);
            this.panelClosedOperation.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑 Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(41, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 27);
            this.label2.TabIndex = 0;
            this.label2.Text = "关闭主界面时";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.panel1.Controls.Add(this.cmbCloseMainFrm);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 100);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(598, 80);
            this.panel1.TabIndex = 3;
            // 
            // cmbCloseMainFrm
            // 
            this.cmbCloseMainFrm.BackColor = System.Drawing.Color.White;
            this.cmbCloseMainFrm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCloseMainFrm.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.cmbCloseMainFrm.FormattingEnabled = true;
            this.cmbCloseMainFrm.ItemHeight = 23;
            this.cmbCloseMainFrm.Items.AddRange(new object[] {
            "最小化到系统托盘",
            "关闭程序"});
            this.cmbCloseMainFrm.Location = new System.Drawing.Point(408, 26);
            this.cmbCloseMainFrm.Name = "cmbCloseMainFrm";
            this.cmbCloseMainFrm.Size = new System.Drawing.Size(170, 31);
            this.cmbCloseMainFrm.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.ControlState = ValraNia.TWinControls.TWinButton.ControlState.Hover;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.HoverColor = System.Drawing.Color.FromArgb(3, 190, 142);
            this.btnSave.Location = new System.Drawing.Point(460, 406);
            this.btnSave.Name = "btnSave";
            this.btnSave.NormalColor = System.Drawing.Color.FromArgb(3, 190, 142);
            this.btnSave.PressedColor = System.Drawing.Color.FromArgb(3, 190, 142);
            this.btnSave.Radius = 5;
            this.btnSave.Size = new System.Drawing.Size(118, 38);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "保存设置";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ucNormal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelClosedOperation);
            this.Controls.Add(this.panelAutoBegin);
            this.Name = "ucNormal";
            this.Size = new System.Drawing.Size(598, 462);
            this.Load += new System.EventHandler(this.ucNormal_Load);
            this.panelAutoBegin.ResumeLayout(false);
            this.panelAutoBegin.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelAutoBegin;
        private System.Windows.Forms.Panel panelClosedOperation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private ValraNia.TWinControls.TWinSwicth.SwitchButton switchButtonCheck;
        private System.Windows.Forms.Label lblStatus;
        private ValraNia.TWinControls.TWinButton.TWinButton btnSave;
        private ValraNia.TWinControls.TWinComboBox.TWinComboBox cmbCloseMainFrm;
    }
}
