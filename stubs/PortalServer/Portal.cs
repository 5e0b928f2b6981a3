// Stand-in for the network-access portal server: the portal's HTTP interface on HttpListener, worked from portal.json
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PortalServer
{
    /// <summary>
    /// 门户替身回答过的一次请求
    /// </summary>
    public class PortalRequest
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public string Result { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1} {2} -> {3}", Method, Path,
                string.Join("&", Parameters.Select(p => p.Key + "=" + p.Value).ToArray()), Result);
        }
    }

    /// <summary>
    /// 门户服务器替身：账号认证、会话、短信验证码、二维码登录、客户端更新、反代理策略与上报
    /// </summary>
    public class Portal
    {
        public const string WAITING = "等待扫描";
        public const string SCANNED = "正在登记";
        public const string CONFIRMED = "已经连接";
        public const string CANCELED = "没有登记";
        public const string REFUSED = "QR_STATUS_FAILED_2";
        public const string EXPIRED = "二维码过期";

        private class Session
        {
            public string Id, User, Ip, Device;
            public DateTime Start, Heartbeat;
        }

        private class QrCode
        {
            public string Uuid, Status, Ip, Device, User, SessionId;
            public DateTime Created;
        }

        private class SmsCode
        {
            public string Phone, Code;
            public DateTime Expires;
        }

        private readonly object sync = new object();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, QrCode> qrCodes = new Dictionary<string, QrCode>();
        private readonly List<SmsCode> smsCodes = new List<SmsCode>();
        private readonly Random random = new Random();
        private HttpListener listener;

        /// <summary>
        /// 门户数据（portal.json）；测试可在运行中修改 policy、client_version、qr_expire_seconds 等
        /// </summary>
        public JObject Data { get; set; }

        /// <summary>
        /// 数据文件路径
        /// </summary>
        public string DataFile { get; private set; }

        /// <summary>
        /// 已回答的请求（读时请 lock (Requests)）
        /// </summary>
        public List<PortalRequest> Requests { get; private set; }

        /// <summary>
        /// 使用程序集旁边的 portal.json
        /// </summary>
        public Portal()
            : this(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Portal).Assembly.CodeBase).LocalPath), "portal.json"))
        {
        }

        public Portal(string dataFile)
        {
            DataFile = dataFile;
            Data = JObject.Parse(File.ReadAllText(dataFile, Encoding.UTF8));
            Requests = new List<PortalRequest>();
        }

        /// <summary>
        /// 在 http://127.0.0.1:port/ 上开始服务
        /// </summary>
        public void Start(int port)
        {
            HttpListener l = new HttpListener();
            l.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            l.Start();
            listener = l;
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = l.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(o => Serve((HttpListenerContext)o), context);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Dictionary<string, string> p = new Dictionary<string, string>();
            int httpCode = 200;
            JObject answer;
            try
            {
                foreach (string pair in request.Url.Query.TrimStart('?').Split('&'))
                {
                    if (pair.Length == 0) continue;
                    int eq = pair.IndexOf('=');
                    string key = eq < 0 ? pair : pair.Substring(0, eq);
                    p[Unescape(key)] = eq < 0 ? "" : Unescape(pair.Substring(eq + 1));
                }
                if (request.HttpMethod == "POST")
                {
                    string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    if (body.Trim().Length > 0)
                    {
                        foreach (JProperty prop in JObject.Parse(body).Properties())
                        {
                            p[prop.Name] = prop.Value.Type == JTokenType.Null ? "" : prop.Value.ToString();
                        }
                    }
                }
                lock (sync)
                {
                    answer = Answer(request.Url.AbsolutePath, p);
                }
                if (answer == null)
                {
                    httpCode = 404;
                    answer = Obj("msg", "接口不存在");
                }
                else if (answer["http"] != null)
                {
                    httpCode = (int)answer["http"];
                    answer.Remove("http");
                }
            }
            catch (Exception ex)
            {
                httpCode = 500;
                answer = Obj("msg", ex.Message);
            }

            string text = answer.ToString(Formatting.None);
            PortalRequest record = new PortalRequest();
            record.Method = request.HttpMethod;
            record.Path = request.Url.AbsolutePath;
            record.Parameters = p;
            record.Result = (httpCode == 200 ? "" : httpCode + " ") + text;
            lock (Requests)
            {
                Requests.Add(record);
            }
            Console.WriteLine(record);

            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = httpCode;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JObject Answer(string path, Dictionary<string, string> p)
        {
            Session session;
            QrCode qr;
            JObject account;
            switch (path)
            {
                case "/getAuth":
                    account = FindAccount(Get(p, "user_name"));
                    if (account == null) return Obj("res_code", "0", "msg", "账号不存在");
                    string password = Get(p, "password");
                    SmsCode sms = smsCodes.FirstOrDefault(c => c.Phone == (string)account["phone"] && c.Code == password && c.Expires > DateTime.Now);
                    if (sms == null && (string)account["password"] != password) return Obj("res_code", "0", "msg", "密码错误");
                    smsCodes.Remove(sms);
                    session = Open((string)account["name"], Get(p, "user_ip"), Get(p, "device_name"));
                    return Obj("res_code", "1", "msg", "认证成功", "session_id", session.Id);

                case "/onlineUserInfo.do":
                    if (!sessions.TryGetValue(Get(p, "sessionId"), out session)) return Obj("res_code", "1", "msg", "会话不存在或已下线");
                    return Obj("res_code", "0", "msg", "在线", "user_name", session.User);

                case "/cancelAuth":
                    if (!sessions.Remove(Get(p, "session_id"))) return Obj("res_code", "0", "res_msg", "会话不存在或已下线");
                    return Obj("res_code", "2000", "res_msg", "下线成功");

                case "/updateClient":
                    if (ToVersion((string)Data["client_version"]) > ToVersion(Get(p, "curr_var")))
                        return Obj("is_update", "1", "update_url", (string)Data["update_url"]);
                    return Obj("is_update", "0");

                case "/checkProxy":
                    return (JObject)Data["policy"].DeepClone();

                case "/updateUserProxy":
                    return Obj("res_code", "1");

                case "/smsPlatform":
                    string phone = Get(p, "userId");
                    account = Accounts().FirstOrDefault(a => (string)a["phone"] == phone);
                    if (account == null) return Obj("res_code", "0", "msg", "手机号未注册");
                    SmsCode code = new SmsCode();
                    code.Phone = phone;
                    code.Code = random.Next(0, 1000000).ToString("D6");
                    code.Expires = DateTime.Now.AddSeconds((int)Data["sms_valid_seconds"]);
                    smsCodes.Add(code);
                    Console.WriteLine("短信 -> {0}: 验证码 {1}，{2} 秒内有效", phone, code.Code, Data["sms_valid_seconds"]);
                    return Obj("res_code", "1", "msg", "验证码已发送", "auth_code", code.Code);

                case "/queryMyWifiTime":
                    account = FindAccount(Get(p, "userId"));
                    session = account == null ? null : sessions.Values.FirstOrDefault(s => s.User == (string)account["name"]);
                    if (session == null) return Obj("res_code", "0", "msg", "没有在线会话");
                    return Obj("res_code", "1", "user_name", session.User,
                        "online_seconds", ((int)(DateTime.Now - session.Start).TotalSeconds).ToString());

                case "/updateUserOnlineStatus":
                    if (!sessions.TryGetValue(Get(p, "param"), out session)) return Obj("res_code", "0", "msg", "会话不存在或已下线");
                    session.Heartbeat = DateTime.Now;
                    return Obj("res_code", "1");

                case "/getQRUuid":
                    qr = new QrCode();
                    qr.Uuid = Guid.NewGuid().ToString("N");
                    qr.Status = WAITING;
                    qr.Ip = Get(p, "user_ip");
                    qr.Device = Get(p, "device_name");
                    qr.Created = DateTime.Now;
                    qrCodes[qr.Uuid] = qr;
                    return Obj("uuid", qr.Uuid);

                case "/getQRUuidStatus":
                    qr = FindQr(Get(p, "uuid"));
                    if (qr == null) return Obj("http", "404", "msg", "二维码不存在");
                    return Obj("status", qr.Status, "session_id", qr.SessionId ?? "", "user_name", qr.User ?? "");

                case "/setQrUuidLost":
                    if (!qrCodes.Remove(Get(p, "uuid"))) return Obj("res_code", "0", "res_msg", "二维码不存在");
                    return Obj("res_code", "2000", "res_msg", "二维码已失效");

                case "/phone/qr":
                    return PhoneQr(FindQr(Get(p, "uuid")), Get(p, "action"), Get(p, "user"));
            }
            return null;
        }

        /// <summary>
        /// 手机端（扫码 App 替身）：scan / confirm / cancel / refuse
        /// </summary>
        private JObject PhoneQr(QrCode qr, string action, string user)
        {
            if (qr == null) return Obj("res_code", "0", "msg", "二维码不存在");
            if (qr.Status == EXPIRED) return Obj("res_code", "0", "msg", "二维码已过期", "status", qr.Status);
            if (qr.Status != WAITING && qr.Status != SCANNED) return Obj("res_code", "0", "msg", "二维码已结束", "status", qr.Status);
            switch (action)
            {
                case "scan":
                    if (qr.Status != WAITING) return Obj("res_code", "0", "msg", "二维码已被扫描", "status", qr.Status);
                    qr.Status = SCANNED;
                    break;
                case "confirm":
                    if (qr.Status != SCANNED) return Obj("res_code", "0", "msg", "请先扫描二维码", "status", qr.Status);
                    JObject account = FindAccount(user);
                    if (account == null) return Obj("res_code", "0", "msg", "账号不存在", "status", qr.Status);
                    qr.User = (string)account["name"];
                    qr.SessionId = Open(qr.User, qr.Ip, qr.Device).Id;
                    qr.Status = CONFIRMED;
                    break;
                case "cancel":
                    qr.Status = CANCELED;
                    break;
                case "refuse":
                    qr.Status = REFUSED;
                    break;
                default:
                    return Obj("res_code", "0", "msg", "未知操作", "status", qr.Status);
            }
            return Obj("res_code", "1", "status", qr.Status);
        }

        private QrCode FindQr(string uuid)
        {
            QrCode qr;
            if (!qrCodes.TryGetValue(uuid, out qr)) return null;
            if ((qr.Status == WAITING || qr.Status == SCANNED)
                && (DateTime.Now - qr.Created).TotalSeconds >= (int)Data["qr_expire_seconds"])
            {
                qr.Status = EXPIRED;
            }
            return qr;
        }

        private Session Open(string user, string ip, string device)
        {
            Session session = new Session();
            session.Id = Guid.NewGuid().ToString("N");
            session.User = user;
            session.Ip = ip;
            session.Device = device;
            session.Start = session.Heartbeat = DateTime.Now;
            sessions[session.Id] = session;
            Console.WriteLine("会话 {0} 开始: {1} {2} {3}", session.Id, user, ip, device);
            return session;
        }

        private IEnumerable<JObject> Accounts()
        {
            return ((JArray)Data["accounts"]).OfType<JObject>();
        }

        /// <summary>
        /// 按账号名或手机号找账号
        /// </summary>
        private JObject FindAccount(string id)
        {
            return id.Length == 0 ? null : Accounts().FirstOrDefault(a => (string)a["name"] == id || (string)a["phone"] == id);
        }

        private static Version ToVersion(string text)
        {
            Version version;
            return Version.TryParse((text ?? "").Split('+')[0].Trim(), out version) ? version : new Version(0, 0);
        }

        private static string Get(Dictionary<string, string> p, string key)
        {
            string value;
            return p.TryGetValue(key, out value) ? value : "";
        }

        private static string Unescape(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private static JObject Obj(params string[] pairs)
        {
            JObject o = new JObject();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                o[pairs[i]] = pairs[i + 1];
            }
            return o;
        }
    }
}
