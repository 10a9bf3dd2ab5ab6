// Stand-in for the account web server: easy_acct, reg_acct, bind_acct, auth_acct_pwd as HTTP GET with JSON replies.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    public sealed class WebServer
    {
        readonly Settings _settings;
        readonly Accounts _accounts;
        readonly HttpListener _listener = new HttpListener();

        public WebServer(Settings settings, Accounts accounts)
        {
            _settings = settings;
            _accounts = accounts;
        }

        public void Start()
        {
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", _settings.WebPort));
            _listener.Start();
            Thread thread = new Thread(Loop);
            thread.IsBackground = true;
            thread.Start();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context = _listener.GetContext();
                try
                {
                    string path = context.Request.Url.AbsolutePath.Trim('/');
                    JsonObject reply = Handle(path, context.Request.QueryString);
                    string text = reply == null ? null : reply.ToJsonString();
                    Log.Info("web {0}?{1} -> {2}", path, context.Request.Url.Query.TrimStart('?'), text ?? "404");
                    context.Response.StatusCode = text == null ? 404 : 200;
                    byte[] body = Encoding.UTF8.GetBytes(text ?? "not found");
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                catch (Exception e)
                {
                    Log.Info("web error: {0}", e.Message);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        JsonObject Handle(string path, NameValueCollection q)
        {
            int pf;
            int.TryParse(q["pf"], out pf);
            switch (path)
            {
                case "easy_acct":
                    {
                        Account account = _accounts.Guest(q["devId"], pf);
                        return new JsonObject { ["err"] = 0, ["info"] = new JsonObject { ["acct"] = account.Name, ["pwd"] = account.Password } };
                    }
                case "reg_acct":
                    return new JsonObject { ["err"] = _accounts.Register(q["devId"], pf, q["acct"], q["pwd"]) };
                case "bind_acct":
                    return new JsonObject { ["err"] = _accounts.Bind(q["acct"], q["pwd"], q["nacct"], q["npwd"]) };
                case "auth_acct_pwd":
                    {
                        Account account;
                        int err = _accounts.Auth(q["acct"], q["pwd"], out account);
                        if (err != WebErr.Success)
                        {
                            return new JsonObject { ["err"] = err };
                        }
                        // The AuthAcctInfo fields; times in epoch seconds (int32).
                        JsonObject info = new JsonObject
                        {
                            ["id"] = account.Id,
                            ["acct"] = account.Name,
                            ["logonCount"] = account.LogonCount,
                            ["ban"] = 0,
                            ["silent"] = 0,
                            ["now"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                            ["sign"] = account.Sign,
                            ["pf"] = account.Pf,
                            ["pd"] = string.Empty,
                        };
                        return new JsonObject { ["err"] = 0, ["info"] = info };
                    }
            }
            return null;
        }
    }
}
