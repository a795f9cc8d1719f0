using System.Drawing;
using System.Windows.Forms;
using CefSharp.WinForms;

namespace ValraNia.MagicBox.LoginAndRegister
{
    /// <summary>
    /// Shows the user agreement page in an embedded browser.
    /// </summary>
    public class UserAgreementFrm : Form
    {
        private ChromiumWebBrowser webView;

        public UserAgreementFrm(string url)
        {
            // The browser fills the form and starts loading the given URL as soon as it is
            // created.
            webView = new ChromiumWebBrowser(url) { Dock = DockStyle.Fill };
            Controls.Add(webView);
            ClientSize = new Size(800, 600);
            MinimizeBox = false;
            ShowIcon = false;
            // The form stays out of the taskbar and has no minimise button.
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "用户协议";
        }
    }
}
