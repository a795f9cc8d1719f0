using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;
using ValraNia.BLL.Application;
using ValraNia.BLL.Flow;
using ValraNia.BLL.Global;
using ValraNia.BLL.Log;
using ValraNia.BLL.MessageHandler;
using ValraNia.BLL.OperateHelper;
using ValraNia.BLL.UserInfo;
using ValraNia.BLL.Variables;
using ValraNia.Controller;
using ValraNia.Models;
using ValraNia.StubServer;
using ValraNia.Utils.Extensions;
using ValraNia.Utils.Utils;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The language finds this attribute by its full name, so declaring it here makes Init a module
    /// initializer even where the framework has none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace ValraNia.Tests
{
    /// <summary>
    /// What the program's start does before any job: log4net configured (RPALog reads the
    /// appenders once).
    /// </summary>
    internal static class TestEnv
    {
        public static readonly string BaseDir = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);

        /// <summary>
        /// Runs before any test code in this assembly, so every RPALog made later sees the
        /// configured appenders.
        /// </summary>
        [ModuleInitializer]
        internal static void Init()
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(BaseDir, "log4net.config")));
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; stopping the listener frees it for
            // the caller to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The password login of the stand-in's seeded account.</summary>
        public static LoginResponseModel Login(ServiceStub server)
        {
            // The password goes as its MD5 text, not in plain.
            JObject login = new JObject { ["loginAccount"] = "13800000000", ["password"] = EncryptUtil.MD5Encrypt("LOGIN_PASSWORD_magic123") };
            return HttpRequest.PostRequest(server.BaseUrl + "/account/login", login.ToString()).FromJson<LoginResponseModel>();
        }

        /// <summary>A test's own top-up of the seeded account; answers the new balance.</summary>
        public static decimal TopUp(ServiceStub server)
        {
            string topUp = new JObject { ["mobile"] = "13800000000", ["amount"] = 5 }.ToString();
            // The answer's data holds the new balance: after one top-up of 5 the tests read back a
            // balance of 5.
            return decimal.Parse(HttpRequest.PostRequest(server.BaseUrl + "/test/topUp", topUp).FromJson<ResponseModel>().data.ToString());
        }

        /// <summary>Points GlobalVariables at the server: it built these from the ServiceUrl placeholder.</summary>
        public static void UseServer(string url)
        {
            // All four are rebuilt from the same URL so that no controller still points at the
            // placeholder; callers that must restore them save the old values first.
            GlobalVariables.url = url;
            GlobalVariables.appController = new ApplicationController(url);
            GlobalVariables.feeController = new FeeController(url);
            GlobalVariables.resController = new ResourceController(url);
        }

        /// <summary>MessageBLL as MagicBoxForm.InitVariables makes it.</summary>
        public static MessageBLL Page(ChromiumWebBrowser web, PathHelper paths, LoginResponseModel account, string url)
        {
            return new MessageBLL(web, new ApplicationBLL(paths, account, url), new FlowBLL(paths), new VariablesBLL(paths),
                new CustomOrderBLL(paths, account, url), new LogBLL(url, account), paths, account, new UserInfoBLL(url, account.data.token));
        }

        /// <summary>A page message as WndProc hands it on: the strings start empty, only jsParam is read back.</summary>
        public static string Send(MessageBLL page, MessageType type, MsgParams p)
        {
            string jsParam = string.Empty, nJs = string.Empty, eJs = string.Empty;
            // nJs and eJs are filled by reference but dropped here.
            page.MessageProcessing((int)type, p, ref jsParam, ref nJs, ref eJs);
            return jsParam;
        }

        public static string TempDir()
        {
            // The GUID in "N" form is 32 hex digits with no dashes, so each call gets a new
            // folder.
            string dir = Path.Combine(Path.GetTempPath(), "valrania-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
