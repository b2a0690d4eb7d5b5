// Stand-in for the LeadsOnline do-not-buy SOAP service and the Ohio DPS SCRAP JSON service, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace GovernmentServicesStandIn
{
    /// <summary>
    /// One do-not-buy list line: LastName,FirstName,DOB (yyyy-MM-dd),DLNumber,DLState,Agency.
    /// </summary>
    public class DoNotBuyEntry
    {
        public string LastName, FirstName, DLNumber, DLState, Agency;
        public DateTime? Dob;
    }

    public partial class StandInServer
    {
        private HttpListener _listener;
        private List<DoNotBuyEntry> _doNotBuyList;
        private readonly HashSet<string> _submitted = new HashSet<string>();

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: GovernmentServicesStandIn.exe <port> <do-not-buy list file>");
                return;
            }
            new StandInServer().Start(int.Parse(args[0]), File.ReadAllLines(args[1]));
            Console.WriteLine("Listening on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port, IEnumerable<string> doNotBuyList)
        {
            _doNotBuyList = doNotBuyList.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(',').Select(f => f.Trim()).ToArray()).Select(f => new DoNotBuyEntry
            {
                LastName = f[0],
                FirstName = f.ElementAtOrDefault(1) ?? string.Empty,
                Dob = ParseDate(f.ElementAtOrDefault(2)),
                DLNumber = f.ElementAtOrDefault(3) ?? string.Empty,
                DLState = f.ElementAtOrDefault(4) ?? string.Empty,
                Agency = f.ElementAtOrDefault(5) ?? string.Empty
            }).ToList();
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var path = context.Request.Url.AbsolutePath.TrimEnd('/');
            int status;
            string answer, contentType = "application/json; charset=utf-8";
            if (context.Request.Headers["SOAPAction"] != null)
            {
                answer = CheckDoNotBuy2(body, out status);
                contentType = "text/xml; charset=utf-8";
            }
            else if (path.EndsWith("/v1/DoNotBuy/Search", StringComparison.OrdinalIgnoreCase))
                answer = DoNotBuySearch(body, out status);
            else if (path.EndsWith("/v1/Transaction/Submit", StringComparison.OrdinalIgnoreCase))
                answer = Transaction(body, true, out status);
            else if (path.EndsWith("/v1/Transaction/Validate", StringComparison.OrdinalIgnoreCase))
                answer = Transaction(body, false, out status);
            else
            {
                answer = "<html><body>Not found</body></html>";
                contentType = "text/html";
                status = 404;
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Entries whose licence number (and state, when both give one) matches, or whose full name and birth date match.
        /// </summary>
        private IEnumerable<DoNotBuyEntry> Matches(string id, string state, string fullName, string birthDate)
        {
            var dob = ParseDate(birthDate);
            return _doNotBuyList.Where(e =>
                (!string.IsNullOrEmpty(id) && string.Equals(e.DLNumber, id.Trim(), StringComparison.OrdinalIgnoreCase) &&
                 (string.IsNullOrEmpty(state) || e.DLState.Length == 0 || string.Equals(e.DLState, state.Trim(), StringComparison.OrdinalIgnoreCase))) ||
                (dob != null && e.Dob == dob && string.Equals(e.FirstName + " " + e.LastName, (fullName ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase)));
        }

        private static DateTime? ParseDate(string text)
        {
            DateTime date;
            return DateTime.TryParseExact((text ?? string.Empty).Trim(), new[] { "yyyy-MM-dd", "MM/dd/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : null;
        }
    }
}
