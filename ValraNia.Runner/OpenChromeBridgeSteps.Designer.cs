namespace ValraNia.Runner
{
    partial class OpenChromeBridgeSteps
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
            this.labelSteps = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSteps
            // 
            this.labelSteps.Location = new System.Drawing.Point(20, 20);
            this.labelSteps.Name = "labelSteps";
            this.labelSteps.Size = new System.Drawing.Size(400, 130);
            this.labelSteps.TabIndex = 0;
            this.labelSteps.Text = "开启Chrome浏览器自动化插件的步骤:\r\n\r\n1. 打开Chrome浏览器，在地址栏输入 chrome://extensions/ 并回车;\r\n2. 找到闪电魔盒自动化插件，打开它的启用开关;\r\n3. 已启用时点击插件的重新加载按钮，或重启Chrome浏览器;\r\n4. 回到闪电魔盒重新运行应用。";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(340, 160);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 30);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "我知道了";
            // 
            // OpenChromeBridgeSteps
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(440, 210);
            this.Controls.Add(this.labelSteps);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenChromeBridgeSteps";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "开启Chrome插件";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelSteps;
        private System.Windows.Forms.Button btnOk;
    }
}
