namespace ValraNia.Runner
{
    partial class NewIconFrm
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
            this.circularPictureBox = new ValraNia.TWinControls.TWinPictureBox.CircularPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.circularPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // circularPictureBox
            // 
            this.circularPictureBox.BorderCapStyle = System.Drawing.Drawing2D.DashCap.Flat;
            this.circularPictureBox.BorderColor = System.Drawing.Color.White;
            this.circularPictureBox.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(190)))), ((int)(((byte)(142)))));
            this.circularPictureBox.BorderLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.circularPictureBox.BorderSize = 2;
            this.circularPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.circularPictureBox.GradientAngle = 100F;
            this.circularPictureBox.Image = global::ValraNia.Runner.Properties.Resources.img_appicon_magicbox2x;
            this.circularPictureBox.Location = new System.Drawing.Point(0, 0);
            this.circularPictureBox.Name = "circularPictureBox";
            this.circularPictureBox.Size = new System.Drawing.Size(65, 65);
            this.circularPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.circularPictureBox.TabIndex = 0;
            this.circularPictureBox.TabStop = false;
            this.circularPictureBox.Click += new System.EventHandler(this.circularPictureBox_Click);
            // 
            // NewIconFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(65, 65);
            this.Controls.Add(this.circularPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(65, 65);
            this.MinimumSize = new System.Drawing.Size(65, 65);
            this.Name = "NewIconFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "NewIconFrm";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            ((System.ComponentModel.ISupportInitialize)(this.circularPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ValraNia.TWinControls.TWinPictureBox.CircularPictureBox circularPictureBox;
    }
}
