namespace ValraNia.MagicBox.Setting
{
    partial class ucUpdatePassword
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
            this.panelFill = new System.Windows.Forms.Panel();
            this.txtNewPwdConfirm = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.txtNewPwd = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.btnUpdate = new ValraNia.TWinControls.TWinButton.TWinButton();
            this.txtOldPwd = new ValraNia.TWinControls.TWinTextBox.UcTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelArrow = new System.Windows.Forms.Label();
            this.panelFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFill
            // 
            this.panelFill.BackColor = System.Drawing.Color.White;
            this.panelFill.Controls.Add(this.txtNewPwdConfirm);
            this.panelFill.Controls.Add(this.txtNewPwd);
            this.panelFill.Controls.Add(this.btnUpdate);
            this.panelFill.Controls.Add(this.txtOldPwd);
            this.panelFill.Controls.Add(this.label1);
            this.panelFill.Controls.Add(this.labelArrow);
            this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFill.Location = new System.Drawing.Point(0, 0);
            this.panelFill.Name = "panelFill";
            this.panelFill.Size = new System.Drawing.Size(598, 462);
            this.panelFill.TabIndex = 0;
            // 
            // txtNewPwdConfirm
            // 
            this.txtNewPwdConfirm.BackColor = System.Drawing.Color.Transparent;
            this.txtNewPwdConfirm.ConerRadius = 6;
            this.txtNewPwdConfirm.FillColor = System.Drawing.Color.Empty;
            this.txtNewPwdConfirm.FocusBorderColor = System.Drawing.Color.FromArgb(3, 192, 142);
            this.txtNewPwdConfirm.InputText = "";
            this.txtNewPwdConfirm.IsFocusColor = true;
            this.txtNewPwdConfirm.IsRadius = true;
            this.txtNewPwdConfirm.IsShowRect = true;
            this.txtNewPwdConfirm.Location = new System.Drawing.Point(28, 232);
            this.txtNewPwdConfirm.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtNewPwdConfirm.Name = "txtNewPwdConfirm";
            this.txtNewPwdConfirm.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtNewPwdConfirm.PasswordChar = '*';
            this.txtNewPwdConfirm.PromptColor = System.Drawing.Color.Gray;
            this.txtNewPwdConfirm.PromptText = "新密码确认";
            this.txtNewPwdConfirm.RectColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.txtNewPwdConfirm.RectWidth = 1;
            this.txtNewPwdConfirm.Size = new System.Drawing.Size(523, 30);
            this.txtNewPwdConfirm.TabIndex = 5;
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.BackColor = System.Drawing.Color.Transparent;
            this.txtNewPwd.ConerRadius = 6;
            this.txtNewPwd.FillColor = System.Drawing.Color.Empty;
            this.txtNewPwd.FocusBorderColor = System.Drawing.Color.FromArgb(3, 192, 142);
            this.txtNewPwd.InputText = "";
            this.txtNewPwd.IsFocusColor = true;
            this.txtNewPwd.IsRadius = true;
            this.txtNewPwd.IsShowRect = true;
            this.txtNewPwd.Location = new System.Drawing.Point(28, 168);
            this.txtNewPwd.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtNewPwd.PasswordChar = '*';
            this.txtNewPwd.PromptColor = System.Drawing.Color.Gray;
            this.txtNewPwd.PromptText = "设置新密码";
            this.txtNewPwd.RectColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.txtNewPwd.RectWidth = 1;
            this.txtNewPwd.Size = new System.Drawing.Size(523, 30);
            this.txtNewPwd.TabIndex = 4;
            // 
            // btnUpdate
            // 
            this.btnUpdate.ControlState = ValraNia.TWinControls.TWinButton.ControlState.Hover;
            this.btnUpdate.FlatAppearance.BorderSize = 0;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdate.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.btnUpdate.ForeColor = System.Drawing.Color.White;
            this.btnUpdate.HoverColor = System.Drawing.Color.FromArgb(3, 190, 142);
            this.btnUpdate.Location = new System.Drawing.Point(450, 394);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.NormalColor = System.Drawing.Color.FromArgb(3, 190, 142);
            this.btnUpdate.PressedColor = System.Drawing.Color.FromArgb(3, 190, 142);
            this.btnUpdate.Radius = 5;
            this.btnUpdate.Size = new System.Drawing.Size(101, 32);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "确定修改";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.BackColor = System.Drawing.Color.Transparent;
            this.txtOldPwd.ConerRadius = 6;
            this.txtOldPwd.FillColor = System.Drawing.Color.Empty;
            this.txtOldPwd.FocusBorderColor = System.Drawing.Color.FromArgb(3, 192, 142);
            this.txtOldPwd.InputText = "";
            this.txtOldPwd.IsFocusColor = true;
            this.txtOldPwd.IsRadius = true;
            this.txtOldPwd.IsShowRect = true;
            this.txtOldPwd.Location = new System.Drawing.Point(28, 104);
            this.txtOldPwd.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtOldPwd.Name = "txtOldPwd";
            this.txtOldPwd.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtOldPwd.PasswordChar = '\0';
            this.txtOldPwd.PromptColor = System.Drawing.Color.Gray;
            this.txtOldPwd.PromptText = "输入原密码";
            this.txtOldPwd.RectColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.txtOldPwd.RectWidth = 1;
            this.txtOldPwd.Size = new System.Drawing.Size(523, 30);
            this.txtOldPwd.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.label1.Location = new System.Drawing.Point(81, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "修改密码";
            // 
            // labelArrow
            // 
            this.labelArrow.AutoSize = true;
            this.labelArrow.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelArrow.Location = new System.Drawing.Point(28, 34);
            this.labelArrow.Name = "labelArrow";
            this.labelArrow.Size = new System.Drawing.Size(32, 27);
            this.labelArrow.TabIndex = 0;
            this.labelArrow.Text = "←";
            this.labelArrow.Click += new System.EventHandler(this.labelArrow_Click);
            // 
            // ucUpdatePassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelFill);
            this.Name = "ucUpdatePassword";
            this.Size = new System.Drawing.Size(598, 462);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelFill;
        private System.Windows.Forms.Label labelArrow;
        private System.Windows.Forms.Label label1;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtOldPwd;
        private ValraNia.TWinControls.TWinButton.TWinButton btnUpdate;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtNewPwd;
        private ValraNia.TWinControls.TWinTextBox.UcTextBox txtNewPwdConfirm;
    }
}
