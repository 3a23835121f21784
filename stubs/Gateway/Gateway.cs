// Stand-in for the payment gateway's REST API (the calls EasyPayProxy makes: /single, /frequent,
// /capture/{id}, /link, /config, /report/ledger), served with HttpListener on a loopback port, plus
// one control call that is not the gateway's: POST /stand-in/pay/{id} records that the customer paid.
// State lives in memory while the server runs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gateway
{
    public class GatewayServer
    {
        /// <summary>
        /// A payment made through the API: single, frequent, capture (ParentId = its frequent
        /// payment) or link.
        /// </summary>
        private class Payment
        {
            public string Id, Account, Method, Key, ParentId, Reference;
            public double? Value;
            public bool Frequent;
        }

        private class Entry
        {
            public string Account;
            public DateTime Time;
            public JObject Json;
        }

        public static readonly string[] Methods = { "mb", "dd", "vi", "cc", "mbw" };
        public const string Entity = "21098";
        public const string BillingEntity = "PT12ZZZ210980";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Payment> payments = new Dictionary<string, Payment>();
        private readonly List<Entry> ledger = new List<Entry>();
        private readonly HashSet<string> references = new HashSet<string>();
        private readonly Random random = new Random();
        private Thread thread;

        public GatewayServer(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
        }

        /// <summary>
        /// The address without a trailing slash, ready for EASYPAY_URL (the client appends "/single"...).
        /// </summary>
        public string BaseUrl { get; }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
            listener.Close();
            thread?.Join();
        }

        /// <summary>
        /// Requests are answered one at a time, so the state needs no lock.
        /// </summary>
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status;
                object reply;
                try
                {
                    status = Route(ctx.Request, out reply);
                }
                catch (Exception ex) when (ex is FormatException || ex is JsonException || ex is InvalidCastException)
                {
                    status = Fail(400, ex.Message, out reply);
                }
                catch (Exception ex)
                {
                    status = Fail(500, ex.Message, out reply);
                }
                byte[] body = reply as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                try
                {
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = reply is byte[] ? "image/png" : "application/json";
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                    // The client went away; the next request is still served.
                }
            }
        }

        private int Route(HttpListenerRequest req, out object reply)
        {
            string[] path = req.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string route = req.HttpMethod + " " + string.Join("/", path.Take(path.Length > 1 && path[0] == "stand-in" ? 2 : 1));
            Payment p;
            if (route == "GET link" && path.Length == 3 && path[2] == "image.png")
            {
                if (!payments.TryGetValue(path[1], out p))
                    return Fail(404, "Link " + path[1] + " not found", out reply);
                reply = Png;
                return 200;
            }
            if (route == "POST stand-in/pay" && path.Length == 3)
                return Pay(path[2], ReadBody(req), out reply);
            string account = req.Headers["AccountId"];
            // Any non-empty pair of AccountId and ApiKey passes, because the key is never checked
            // against an account. The gateway itself rejects unknown credentials. Here AccountId
            // alone decides which frequent payments a capture may use and which ledger entries a
            // report returns.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(req.Headers["ApiKey"]))
                return Fail(401, "The AccountId and ApiKey headers are required", out reply);
            switch (route)
            {
                case "POST single":
                    return Create(account, ReadBody(req), false, out reply);
                case "POST frequent":
                    return Create(account, ReadBody(req), true, out reply);
                case "POST capture":
                    if (path.Length == 2)
                        return Capture(account, path[1], ReadBody(req), out reply);
                    break;
                case "POST link":
                    return Link(account, ReadBody(req), out reply);
                case "GET config":
                    reply = new JObject { ["payment_methods"] = new JArray(Methods) };
                    return 200;
                case "GET report":
                    if (path.Length == 2 && path[1] == "ledger")
                        return Ledger(account, req.QueryString, out reply);
                    break;
            }
            return Fail(404, "Not found: " + req.HttpMethod + " " + req.Url.AbsolutePath, out reply);
        }

        /// <summary>
        /// POST /single and /frequent: the reply's method holds what the customer pays with.
        /// </summary>
        private int Create(string account, JObject body, bool frequent, out object reply)
        {
            string method = (string)body["method"];
            if (string.IsNullOrEmpty(method))
                return Fail(400, "method is required", out reply);
            var p = new Payment { Id = NewId(), Account = account, Method = method, Key = (string)body["key"], Value = (double?)body["value"], Frequent = frequent };
            var pm = new JObject { ["type"] = method };
            if (method == "mb")
            {
                string reference = frequent ? (string)body.SelectToken("multibanco.reference") : null;
                pm["entity"] = Entity;
                pm["reference"] = p.Reference = string.IsNullOrEmpty(reference) ? NewReference() : reference;
                if (body["expiration_time"] != null)
                    pm["expiration_date"] = (string)body["expiration_time"];
            }
            else if (method == "vi")
            {
                pm["iban"] = "PT50" + Digits(21);
            }
            else if (method == "dd")
            {
                string iban = (string)body.SelectToken("sdd_mandate.iban");
                if (string.IsNullOrEmpty(iban))
                    return Fail(400, "sdd_mandate.iban is required for dd", out reply);
                pm["sdd_mandate"] = new JObject
                {
                    ["id"] = NewId(),
                    ["iban"] = iban,
                    ["account_holder"] = (string)body.SelectToken("sdd_mandate.account_holder") ?? "",
                    ["reference_adc"] = "EPY" + Digits(10),
                    ["billing_entity"] = BillingEntity
                };
            }
            payments[p.Id] = p;
            reply = new JObject { ["status"] = "ok", ["id"] = p.Id, ["method"] = pm, ["customer"] = body["customer"] ?? new JObject() };
            return 201;
        }

        /// <summary>
        /// POST /capture/{id}: charges a frequent payment of the same account.
        /// </summary>
        private int Capture(string account, string id, JObject body, out object reply)
        {
            Payment parent;
            if (!payments.TryGetValue(id, out parent) || !parent.Frequent || parent.Account != account)
                return Fail(404, "Frequent payment " + id + " not found", out reply);
            var c = new Payment { Id = NewId(), Account = account, Method = parent.Method, Key = (string)body["transaction_key"], Value = (double?)body["value"], ParentId = parent.Id };
            payments[c.Id] = c;
            reply = new JObject { ["status"] = "ok", ["id"] = c.Id };
            return 201;
        }

        /// <summary>
        /// POST /link: the ledger reports a link payment with the link's first method and its
        /// capture key.
        /// </summary>
        private int Link(string account, JObject body, out object reply)
        {
            string[] methods = body.SelectToken("payment.methods")?.ToObject<string[]>() ?? new string[0];
            string amount = (string)body.SelectToken("payment.single.requested_amount");
            var p = new Payment
            {
                Id = NewId(),
                Account = account,
                Method = (methods.FirstOrDefault() ?? "cc").ToLowerInvariant(),
                Key = (string)body.SelectToken("payment.capture.key"),
                Value = string.IsNullOrEmpty(amount) ? (double?)null : double.Parse(amount, Inv)
            };
            payments[p.Id] = p;
            reply = new JObject
            {
                ["id"] = p.Id,
                ["created_at"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", Inv),
                ["expiration_time"] = body["expiration_time"],
                ["type"] = body["type"],
                ["communication_channels"] = body["communication_channels"] ?? new JArray(),
                ["customer"] = body["customer"],
                ["payment"] = body["payment"],
                ["url"] = BaseUrl + "/link/" + p.Id,
                ["image"] = BaseUrl + "/link/" + p.Id + "/image.png",
                ["status"] = "ACTIVE"
            };
            return 201;
        }

        /// <summary>
        /// POST /stand-in/pay/{id} [{"amount":"12.30"}]: records a CP ledger entry for any payment,
        /// or for the MB payment that holds the reference {id} (as a customer pays at an ATM).
        /// </summary>
        private int Pay(string id, JObject body, out object reply)
        {
            Payment p;
            if (!payments.TryGetValue(id, out p) && (p = payments.Values.LastOrDefault(x => x.Reference == id)) == null)
                return Fail(404, "Payment " + id + " not found", out reply);
            string given = (string)body["amount"];
            double? amount = string.IsNullOrEmpty(given) ? p.Value : double.Parse(given, Inv);
            if (amount == null)
                return Fail(400, "Payment " + id + " has no value: give an amount", out reply);
            DateTime now = DateTime.UtcNow;
            now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            string value = amount.Value.ToString("0.00", Inv);
            var entry = new JObject
            {
                ["id"] = NewId(),
                ["created_at"] = now,
                ["transaction_timestamp"] = now,
                ["transaction_type"] = "CP",
                ["amount"] = new JObject { ["amount"] = value, ["currency"] = "EUR" },
                ["amount_details"] = new JObject { ["payed_amount"] = new JObject { ["amount"] = value, ["currency"] = "EUR" } },
                ["details"] = new JObject
                {
                    ["operation_id"] = NewId(),
                    ["method"] = p.Method,
                    ["payment_id"] = p.ParentId ?? p.Id,
                    ["payment_key"] = p.Key
                }
            };
            ledger.Add(new Entry { Account = p.Account, Time = now, Json = entry });
            reply = entry;
            return 201;
        }

        /// <summary>
        /// GET /report/ledger: the account's entries whose time falls in created_at=interval(from,to)
        /// (UTC, the whole "to" minute included), a page of `limit` from offset `cursor`.
        /// </summary>
        private int Ledger(string account, NameValueCollection query, out object reply)
        {
            Match m = Regex.Match(query["created_at"] ?? "", @"^\s*interval\((.+),(.+)\)\s*$");
            if (!m.Success)
                return Fail(400, "created_at=interval(from,to) is required", out reply);
            DateTime from = ParseTime(m.Groups[1].Value), to = ParseTime(m.Groups[2].Value).AddMinutes(1);
            int offset, limit;
            if (!int.TryParse(query["cursor"], out offset) || offset < 0)
                offset = 0;
            if (!int.TryParse(query["limit"], out limit) || limit <= 0)
                limit = 100;
            string type = query["transaction_type"];
            var found = ledger.Where(e => e.Account == account && e.Time >= from && e.Time < to
                                          && (string.IsNullOrEmpty(type) || (string)e.Json["transaction_type"] == type)).ToList();
            var page = found.Skip(offset).Take(limit).Select(e => e.Json).ToArray();
            string next = offset + limit < found.Count ? (offset + limit).ToString(Inv) : "";
            reply = new JObject
            {
                ["metadata"] = new JObject { ["next_cursor"] = next, ["count"] = found.Count },
                ["data"] = new JArray(page)
            };
            return 200;
        }

        private static DateTime ParseTime(string text)
        {
            return DateTime.ParseExact(text.Trim(), new[] { "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss" }, Inv,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }

        private static JObject ReadBody(HttpListenerRequest req)
        {
            string text;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            // Dates stay the strings the client sent.
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JsonConvert.DeserializeObject<JObject>(text, settings);
        }

        private static int Fail(int status, string message, out object reply)
        {
            reply = new JObject { ["status"] = "error", ["message"] = new JArray(message) };
            return status;
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString();
        }

        private string NewReference()
        {
            string reference;
            do
                reference = random.Next(1, 10) + Digits(8);
            while (!references.Add(reference));
            return reference;
        }

        private string Digits(int count)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < count; i++)
                sb.Append((char)('0' + random.Next(10)));
            return sb.ToString();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono Gateway.exe <port>");
                Environment.Exit(2);
                return;
            }
            var server = new GatewayServer(port);
            server.Start();
            Console.WriteLine("Gateway stand-in listening on " + server.BaseUrl + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
