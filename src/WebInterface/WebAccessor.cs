/*
 * Calls the web service by appending the method name and URL-encoded query pairs to the base URL,
 * sending a GET and deserializing the JSON body into a ServiceResult. Transport and parse failures
 * become a result with status -1 and the exception message, so callers only need to check status.
 * Login records the user name only after a successful reply.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using Wellazo.Exams.Dratetra.Encryption.ServerSide.Service;

namespace Wellazo.Exams.Dratetra.WebInterface
{
    public class WebAccessor
    {
        private string Url { get; set; }
        public string UserName { get; private set; }

        public WebAccessor(string url)
        {
            Url = url;
        }

        public ServiceResult GetOffineActiveCode(string productId, string card, string password)
        {
            return Invoke("GetOffineActiveCode", "productId", productId, "card", card, "password", password);
        }

        public ServiceResult GetCurrentTimeVer()
        {
            return Invoke("GetCurrentTimeVer");
        }

        public ServiceResult Login(string user, string password)
        {
            var r = Invoke("Login", "user", user, "password", password);
            if (r.status == 0)
            {
                UserName = user;
            }
            return r;
        }

        public ServiceResult Register(string user, string password)
        {
            return Invoke("Register", "user", user, "password", password);
        }

        /// <summary>
        /// Returns true only when status is 0 and parser does not throw. err starts as rspMsg and
        /// is replaced by the exception message if parsing fails. The parser's return value is
        /// discarded.
        /// </summary>
        public bool InvokeParser<T>(ServiceResult result, Func<ServiceResult, T> parser, out string err)
        {
            err = result.rspMsg;
            if (result.status != 0)
            {
                return false;
            }
            try
            {
                parser(result);
                return true;
            }
            catch (Exception e)
            {
                err = e.Message;
                return false;
            }
        }

        private ServiceResult Invoke(string method, params string[] args)
        {
            try
            {
                var q = "";
                // Args are name/value pairs: ("user","ann","password","p w") gives
                // ?user=ann&password=p%20w. An odd count throws and comes back as status -1.
                for (var i = 0; i < args.Length; i += 2)
                {
                    q += (i == 0 ? "?" : "&") + args[i] + "=" + Uri.EscapeDataString(args[i + 1]);
                }
                using (var c = new WebClient())
                {
                    return JsonConvert.DeserializeObject<ServiceResult>(c.DownloadString(Url + method + q));
                }
            }
            catch (Exception e)
            {
                return new ServiceResult { status = -1, rspMsg = e.Message };
            }
        }
    }
}
