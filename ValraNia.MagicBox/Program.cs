using System;
using System.Windows.Forms;
using ValraNia.MagicBox.LoginAndRegister;
using ValraNia.Utils.Log;

namespace ValraNia.MagicBox
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。The client type and log4net are set before anything logs: RPALog
        /// reads both once, in its static constructor. The login window stays the main form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ClentType.clientType = "magicbox";
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MagicBoxLoginByMobileCode());
        }
    }
}
