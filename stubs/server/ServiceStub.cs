// Stand-in for the business service at the ServiceUrl setting, which can't be had here.
// A small working replacement: every endpoint the client calls, state kept in memory for the run,
// seeded from seed.json. Sign-in codes are printed on the console as an SMS gateway would deliver
// them; billing answers unpaid unless a test tops the account up through POST /test/topUp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using ValraNia.Models;

namespace ValraNia.StubServer
{
    /// <summary>
    /// The service on http://127.0.0.1:PORT; answers ResponseModel JSON (code "200" on success).
    /// </summary>
    public class ServiceStub
    {
        /// <summary>
        /// One account; the password is kept as the client sends it, MD5("LOGIN_PASSWORD_" + password).
        /// </summary>
        private class Account
        {
            public int id;
            public string mobile;
            public string name;
            public string password;
            public int companyId;
            public int bizRole;
            public string endTime;
            public decimal balance;
            public decimal frozen;
        }

        private static readonly string[] PublicPaths = { "/account/sendCaptcha", "/account/generateCaptcha", "/account/mobileLogin",
            "/account/login", "/account/loginByCaptcha", "/account/register", "/api/client/updateInfo", "/api/track/create",
            "/api/track/new", "/resources/downloadVideo", "/test/topUp" };
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly object sync = new object();
        private readonly Random random = new Random();
        private HttpListener listener;
        private List<Account> accounts = new List<Account>();
        private Dictionary<string, Account> tokens = new Dictionary<string, Account>();
        private Dictionary<string, string> smsCodes = new Dictionary<string, string>();
        private Dictionary<string, string> pictureCodes = new Dictionary<string, string>();
        private Dictionary<string, int> codeRequests = new Dictionary<string, int>();
        private List<ApplicationModel> apps;
        private List<TaskTotalModel> tasks;
        private List<TaskMonitorModel> monitors;
        private Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private Dictionary<int, LogAddForm> logs = new Dictionary<int, LogAddForm>();
        private List<LogDetailModel> logDetails = new List<LogDetailModel>();
        private decimal pricePerRun;
        private int nextAppId;

        /// <summary>
        /// The port it listens on, known after Start.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// The ServiceUrl to give the client, without a trailing slash.
        /// </summary>
        public string BaseUrl => "http://127.0.0.1:" + Port;

        /// <summary>
        /// Starts listening; port 0 takes a free port. The seed defaults to seed.json beside the assembly.
        /// </summary>
        public void Start(int port, string seedFile = null)
        {
            LoadSeed(seedFile ?? Path.Combine(Path.GetDirectoryName(typeof(ServiceStub).Assembly.Location), "seed.json"));
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "ServiceStub" }.Start();
        }

        public void Stop()
        {
            listener?.Stop();
            listener?.Close();
        }

        /// <summary>
        /// The last SMS code sent to an account, as the gateway's console line shows it.
        /// </summary>
        public string LastSmsCode(string account)
        {
            lock (sync)
            {
                return smsCodes.TryGetValue(account, out string code) ? code : null;
            }
        }

        private void LoadSeed(string seedFile)
        {
            JObject seed = JObject.Parse(File.ReadAllText(seedFile, Encoding.UTF8));
            Account account = seed["account"].ToObject<Account>();
            account.password = Md5("LOGIN_PASSWORD_" + account.password);
            accounts.Add(account);
            pricePerRun = seed.Value<decimal>("pricePerRun");
            apps = seed["apps"].ToObject<List<ApplicationModel>>();
            tasks = seed["tasks"].ToObject<List<TaskTotalModel>>();
            monitors = seed["monitors"]?.ToObject<List<TaskMonitorModel>>() ?? new List<TaskMonitorModel>();
            nextAppId = apps.Count == 0 ? 1 : apps.Max(p => p.id) + 1;
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                try
                {
                    lock (sync)
                    {
                        Handle(context.Request, context.Response);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[server] " + context.Request.Url.AbsolutePath + " failed: " + ex.Message);
                    Write(context.Response, Fail("500", ex.Message), 500);
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath;
            var query = request.QueryString;
            string token = request.Headers["token"];
            Account acc = token != null && tokens.ContainsKey(token) ? tokens[token] : null;
            if (acc == null && !PublicPaths.Contains(path))
            {
                Write(response, Fail("401", "登录已失效,请重新登录"));
                return;
            }
            if (request.ContentType != null && request.ContentType.StartsWith("multipart/form-data"))
            {
                Write(response, Upload(path, request));
                return;
            }
            if (path == "/img/download" || path == "/resources/download" || path == "/resources/downloadVideo")
            {
                string key = path == "/img/download" ? ImgKey(query["appId"], query["imgName"])
                    : path == "/resources/download" ? ResourceKey(query["appId"], query["fileName"]) : VideoKey(query["fileName"]);
                if (files.TryGetValue(key, out byte[] data))
                {
                    Write(response, data, "application/octet-stream", 200);
                }
                else
                {
                    Write(response, Fail("404", "文件不存在"), 404);
                }
                return;
            }
            string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            JObject body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            Write(response, Answer(path, body, query, acc, token));
        }

        private JObject Answer(string path, JObject body, System.Collections.Specialized.NameValueCollection query, Account acc, string token)
        {
            string loginAccount = body.Value<string>("loginAccount");
            string appId = body.Value<string>("appId") ?? query["appId"];
            ApplicationModel app = apps.FirstOrDefault(p => p.appId == appId);
            switch (path)
            {
                // 账号
                case "/account/sendCaptcha":
                    return SendCaptcha(loginAccount, body.Value<string>("captchaTypeEnum"), body.Value<string>("verificationCode"));
                case "/account/generateCaptcha":
                    return GenerateCaptcha(loginAccount);
                case "/account/mobileLogin":
                    acc = FindAccount(loginAccount);
                    if (acc == null || !CheckSmsCode(loginAccount, body.Value<string>("verificationCode")))
                        return Fail("10003", acc == null ? "该手机号未注册" : "验证码错误");
                    return Ok(AccountData(acc, IssueToken(acc)));
                case "/account/login":
                case "/account/loginByCaptcha":
                    acc = FindAccount(loginAccount);
                    if (acc == null || !string.Equals(acc.password, body.Value<string>("password"), StringComparison.OrdinalIgnoreCase))
                        return Fail("10003", "账号或密码错误");
                    return Ok(AccountData(acc, IssueToken(acc)));
                case "/account/register":
                    if (FindAccount(loginAccount) != null)
                        return Fail("10003", "该账号已注册");
                    if (!CheckSmsCode(loginAccount, body.Value<string>("verificationCode")))
                        return Fail("10003", "验证码错误");
                    acc = new Account { id = accounts.Max(p => p.id) + 1, mobile = loginAccount, name = loginAccount, password = body.Value<string>("password"), companyId = accounts[0].companyId, bizRole = 1, endTime = accounts[0].endTime };
                    accounts.Add(acc);
                    return Ok(AccountData(acc, null));
                case "/account/userInfo":
                    return Ok(AccountData(acc, token));
                case "/account/updatePassword":
                    if (!string.Equals(acc.password, body.Value<string>("oldPassword"), StringComparison.OrdinalIgnoreCase))
                        return Fail("10003", "原密码错误");
                    acc.password = body.Value<string>("password");
                    return Ok(null);
                case "/account/updateName":
                    acc.name = body.Value<string>("name");
                    return Ok(null);

                // 应用包
                case "/padkage/create":
                    app = body.ToObject<ApplicationModel>();
                    app.id = nextAppId++;
                    app.versionNum = 1;
                    apps.RemoveAll(p => p.appId == app.appId);
                    apps.Add(app);
                    return Ok(app.id);
                case "/padkage/update":
                    ApplicationModel update = body.ToObject<ApplicationModel>();
                    ApplicationModel old = apps.FirstOrDefault(p => p.appId == update.appId);
                    update.id = old != null ? old.id : nextAppId++;
                    update.versionNum = (old != null ? old.versionNum : 0) + 1;
                    apps.Remove(old);
                    apps.Add(update);
                    return Ok(new JObject { ["id"] = update.id, ["versionNum"] = update.versionNum });
                case "/padkage/edit":
                case "/padkage/query":
                case "/padkage/del":
                    app = apps.FirstOrDefault(p => p.id == body.Value<int>("id"));
                    if (app == null)
                        return Fail("10001", "应用不存在");
                    if (path == "/padkage/del")
                        apps.Remove(app);
                    return Ok(path == "/padkage/query" ? app : null);
                case "/padkage/queryByAppId":
                    return app == null ? Fail("10001", "应用不存在") : Ok(app);
                case "/padkage/copy":
                    app = apps.FirstOrDefault(p => p.appId == body.Value<string>("oldAppId"));
                    if (app == null)
                        return Fail("10001", "应用不存在");
                    ApplicationModel copy = JObject.FromObject(app).ToObject<ApplicationModel>();
                    copy.appId = body.Value<string>("newAppId");
                    copy.id = nextAppId++;
                    copy.versionNum = 1;
                    apps.Add(copy);
                    return Ok(copy);
                case "/padkage/list":
                    return Ok(Page(Applications(body.Value<string>("appName")), body.Value<int?>("pageNo"), body.Value<int?>("pageSize")));
                case "/api/appinfo/myApp":
                    return Ok(Page(Applications(body.Value<string>("appName")), body.Value<int?>("page"), body.Value<int?>("size")));
                case "/padkage/listBaseAll":
                    return Ok(Applications(null));
                case "/api/appinfo/myApp/cache":
                    return Ok(Applications(null).Where(p => appId == null || p.appId == appId).ToList());
                case "/padkage/listOrderAll":
                    return Ok(Orders(null));
                case "/padkage/enterpriseApp/page":
                    return Ok(Page(Orders(body.Value<string>("appName")), body.Value<int?>("page"), body.Value<int?>("size")));
                case "/padkage/newestInstalledList":
                    List<ApplicationModel> orders = Orders(null);
                    return Ok(app == null ? new List<InstalledOrderModel>() : app.installedOrderList.Select(p => orders.FirstOrDefault(o => o.orderCode == p.orderCode))
                        .Where(o => o != null).Select(o => new InstalledOrderModel { appId = o.appId, appName = o.appName, orderCode = o.orderCode, commit = o.commit, version = o.version,
                            versionNum = o.versionNum, latestVersion = o.version, latestCustomVersion = o.version, latestVersionNum = o.versionNum }).ToList());
                case "/api/appinfo/getAppOrderInfo":
                    return app == null ? Fail("10001", "应用不存在")
                        : Ok(new JObject { ["appId"] = app.appId, ["appName"] = app.appName, ["version"] = app.version, ["versionNum"] = app.versionNum, ["price"] = pricePerRun, ["balance"] = acc.balance });
                case "/img/del":
                    files.Remove(ImgKey(appId, body.Value<string>("imgName") ?? body.Value<string>("name")));
                    return Ok(null);
                case "/resources/del":
                    files.Remove(ResourceKey(appId, body.Value<string>("name")));
                    return Ok(null);
                case "/resources/rename":
                    string oldKey = ResourceKey(appId, body.Value<string>("oldName"));
                    if (!files.ContainsKey(oldKey))
                        return Fail("10001", "文件不存在");
                    files[ResourceKey(appId, body.Value<string>("name"))] = files[oldKey];
                    files.Remove(oldKey);
                    return Ok(null);

                // 计费
                case "/api/account/detail":
                    return Ok(acc.balance);
                case "/api/appinfo/myApp/runCheck":
                    string note = app == null ? "应用已删除" : acc.balance < pricePerRun ? "账户余额不足" : "";
                    return Ok(new JObject { ["success"] = note == "", ["note"] = note });
                case "/api/appinfo/myApp/payTimes":
                    if (acc.balance < pricePerRun)
                        return Fail("10004", "账户余额不足");
                    acc.frozen = pricePerRun;
                    return Ok(new JObject { ["success"] = true });
                case "/api/appinfo/myApp/deduction":
                    if (acc.frozen <= 0)
                        return Fail("10004", "没有冻结的费用");
                    acc.balance -= acc.frozen;
                    acc.frozen = 0;
                    return Ok(acc.balance);
                case "/api/appinfo/myApp/unfreeze":
                    acc.frozen = 0;
                    return Ok(null);
                case "/api/appinfo/settlement":
                    if (acc.balance < pricePerRun)
                        return Fail("10004", "账户余额不足");
                    acc.balance -= pricePerRun;
                    return Ok(new JObject { ["success"] = true, ["balance"] = acc.balance });
                case "/test/topUp":
                    acc = FindAccount(body.Value<string>("mobile"));
                    if (acc == null)
                        return Fail("10001", "账号不存在");
                    acc.balance += body.Value<decimal>("amount");
                    Console.WriteLine("[test] top up " + acc.mobile + " balance " + acc.balance);
                    return Ok(acc.balance);

                // 日志
                case "/log/add":
                    return Ok(AddLog(body.ToObject<LogAddForm>()));
                case "/log/add/v2":
                    return Ok(new JObject { ["logId"] = AddLog(body.ToObject<LogAddForm>()), ["needRecharge"] = acc.balance < pricePerRun });
                case "/log/detailList":
                    return Ok(Page(logDetails.Where(p => p.logId.ToString() == body.Value<string>("id")).ToList(), body.Value<int?>("pageNo"), body.Value<int?>("pageSize") ?? 20));

                // 任务及其它
                case "/task/listAll":
                    return Ok(tasks);
                case "/task/monitor/list":
                    return Ok(monitors);
                case "/api/client/updateInfo":
                    return Fail("10000", "当前为最新版本");
                case "/api/track/create":
                case "/api/track/new":
                    return Ok(null);
                default:
                    return Fail("404", "接口不存在: " + path);
            }
        }

        /// <summary>
        /// Sends a 6-digit code; after three sends the account needs the picture code first (10002).
        /// </summary>
        private JObject SendCaptcha(string account, string type, string pictureCode)
        {
            if (string.IsNullOrWhiteSpace(account))
                return Fail("10001", "账号不能为空");
            if (type == "LOGIN" && FindAccount(account) == null)
                return Fail("10003", "该手机号未注册");
            if (type == "REGISTER" && FindAccount(account) != null)
                return Fail("10003", "该账号已注册");
            codeRequests.TryGetValue(account, out int count);
            if (count >= 3)
            {
                if (!pictureCodes.TryGetValue(account, out string expected) || !string.Equals(expected, pictureCode, StringComparison.OrdinalIgnoreCase))
                    return Fail("10002", "该账号获取验证码已超过3次,请输入图片验证码");
                pictureCodes.Remove(account);
            }
            codeRequests[account] = count + 1;
            string code = random.Next(100000, 1000000).ToString();
            smsCodes[account] = code;
            Console.WriteLine("[sms] " + account + " code " + code);
            return Ok(null);
        }

        /// <summary>
        /// A picture code as a Base64 PNG; the code is also printed on the console.
        /// </summary>
        private JObject GenerateCaptcha(string account)
        {
            string code = random.Next(1000, 10000).ToString();
            pictureCodes[account ?? ""] = code;
            Console.WriteLine("[captcha] " + account + " picture code " + code);
            using (Bitmap bitmap = new Bitmap(100, 36))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(code, font, Brushes.Black, 14, 5);
                bitmap.Save(stream, ImageFormat.Png);
                return Ok(Convert.ToBase64String(stream.ToArray()));
            }
        }

        private bool CheckSmsCode(string account, string code)
        {
            if (account == null || !smsCodes.TryGetValue(account, out string sent) || sent != code)
                return false;
            smsCodes.Remove(account);
            codeRequests.Remove(account);
            return true;
        }

        private Account FindAccount(string account)
        {
            return accounts.FirstOrDefault(p => account != null && p.mobile == account);
        }

        private string IssueToken(Account acc)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = acc;
            return token;
        }

        /// <summary>
        /// The fields the login (LoginResponseModel.data), user info and registration replies are read for.
        /// </summary>
        private static JObject AccountData(Account acc, string token)
        {
            return new JObject
            {
                ["id"] = acc.id, ["userId"] = acc.id.ToString(), ["operatorAccountId"] = acc.companyId, ["companyId"] = acc.companyId,
                ["bizRole"] = acc.bizRole, ["role"] = acc.bizRole, ["name"] = acc.name, ["mobile"] = acc.mobile,
                ["loginAccount"] = acc.mobile, ["account"] = acc.mobile, ["token"] = token, ["endTime"] = acc.endTime,
                ["balance"] = acc.balance, ["status"] = 0, ["deleted"] = 0
            };
        }

        private List<ApplicationModel> Applications(string name)
        {
            return apps.Where(p => p.appType != "1" && (string.IsNullOrEmpty(name) || p.appName.Contains(name))).ToList();
        }

        private List<ApplicationModel> Orders(string name)
        {
            return apps.Where(p => p.appType == "1" && (string.IsNullOrEmpty(name) || p.appName.Contains(name))).ToList();
        }

        private static JObject Page<T>(List<T> list, int? page, int? size)
        {
            int pageNo = Math.Max(page ?? 1, 1);
            int pageSize = Math.Max(size ?? 15, 1);
            List<T> results = list.Skip((pageNo - 1) * pageSize).Take(pageSize).ToList();
            return new JObject
            {
                ["totalPage"] = (list.Count + pageSize - 1) / pageSize, ["currentPage"] = pageNo, ["totalCount"] = list.Count,
                ["rows"] = results.Count, ["results"] = JArray.FromObject(results)
            };
        }

        /// <summary>
        /// Stores a run log, or adds the details to the log whose id the form carries; answers the log id.
        /// </summary>
        private int AddLog(LogAddForm form)
        {
            if (!int.TryParse(form.id, out int id) || !logs.ContainsKey(id))
            {
                id = logs.Count + 1;
            }
            foreach (LogDetailAddForm detail in form.logDetailList ?? new List<LogDetailAddForm>())
            {
                logDetails.Add(new LogDetailModel { id = logDetails.Count + 1, logId = id, type = detail.type, startDate = detail.startDate, content = detail.content,
                    gmtCreate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), gmtModify = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            }
            form.id = id.ToString();
            form.logDetailList = null;
            logs[id] = form;
            Console.WriteLine("[log] " + id + " " + form.appName + " status " + form.status + " " + form.failInfo);
            return id;
        }

        /// <summary>
        /// Multipart uploads of images, resources and run videos; the file can be downloaded again.
        /// </summary>
        private JObject Upload(string path, HttpListenerRequest request)
        {
            string boundary = "--" + request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + 9).Trim('"');
            MemoryStream buffer = new MemoryStream();
            request.InputStream.CopyTo(buffer);
            Dictionary<string, string> form = new Dictionary<string, string>();
            string fileName = null;
            byte[] file = null;
            // Latin-1 maps each byte to one char, so the file part keeps its bytes.
            foreach (string part in Latin1.GetString(buffer.ToArray()).Split(new[] { boundary }, StringSplitOptions.None))
            {
                int headEnd = part.IndexOf("\r\n\r\n");
                if (headEnd < 0)
                    continue;
                string head = Encoding.UTF8.GetString(Latin1.GetBytes(part.Substring(0, headEnd)));
                string content = part.Substring(headEnd + 4);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content;
                Match name = Regex.Match(head, "filename=\"([^\"]*)\"");
                if (name.Success)
                {
                    fileName = name.Groups[1].Value;
                    file = Latin1.GetBytes(content);
                }
                else
                {
                    form[Regex.Match(head, "name=\"([^\"]*)\"").Groups[1].Value] = Encoding.UTF8.GetString(Latin1.GetBytes(content));
                }
            }
            if (file == null)
                return Fail("10001", "没有文件");
            form.TryGetValue("appId", out string appId);
            switch (path)
            {
                case "/img/upload":
                    files[ImgKey(appId, fileName)] = file;
                    return Ok(new JObject { ["imgName"] = fileName });
                case "/resources/upload":
                    files[ResourceKey(appId, fileName)] = file;
                    return Ok(new JObject { ["fileName"] = appId + "/" + fileName, ["fileSize"] = file.Length });
                case "/resources/uploadVideo":
                    files[VideoKey(fileName)] = file;
                    return Ok(new JObject { ["fileName"] = fileName });
                default:
                    return Fail("404", "接口不存在: " + path);
            }
        }

        /// <summary>
        /// Resource names come back as "appId/name"; callers send either that or the bare name.
        /// </summary>
        private static string ResourceKey(string appId, string fileName)
        {
            return "res:" + (fileName != null && fileName.Contains("/") ? fileName : appId + "/" + fileName);
        }

        private static string ImgKey(string appId, string imgName)
        {
            return "img:" + appId + "/" + imgName;
        }

        private static string VideoKey(string fileName)
        {
            return "video:" + fileName;
        }

        private static JObject Ok(object data)
        {
            return new JObject { ["code"] = "200", ["message"] = "success", ["data"] = data == null ? JValue.CreateNull() : JToken.FromObject(data) };
        }

        private static JObject Fail(string code, string message)
        {
            return new JObject { ["code"] = code, ["message"] = message, ["data"] = JValue.CreateNull() };
        }

        private static void Write(HttpListenerResponse response, JObject result, int status = 200)
        {
            Write(response, Encoding.UTF8.GetBytes(result.ToString(Newtonsoft.Json.Formatting.None)), "application/json;charset=UTF-8", status);
        }

        private static void Write(HttpListenerResponse response, byte[] data, string contentType, int status)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.OutputStream.Close();
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
