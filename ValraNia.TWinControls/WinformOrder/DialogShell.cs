using System.Drawing;
using System.Windows.Forms;

namespace ValraNia.TWinControls.WinformOrder
{
    /// <summary>
    /// The window the robot's dialogs share: the title, the instruction above the body, 确定/取消 below
    /// </summary>
    internal static class DialogShell
    {
        /// <returns>the 确定 button, the form's AcceptButton; 取消 is its CancelButton</returns>
        public static Button Build(Form form, string title, int clientHeight, Control body, string instruction)
        {
            form.Text = title;
            form.Font = new Font("微软雅黑", 9F);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Padding = new Padding(12);
            form.ClientSize = new Size(420, clientHeight);

            Label label = new Label { Text = instruction ?? string.Empty, Dock = DockStyle.Top, AutoSize = false, Height = 32 };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            form.Controls.Add(body);
            form.Controls.Add(label);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return ok;
        }
    }
}
