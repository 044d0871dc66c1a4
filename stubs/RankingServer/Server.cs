// Stand-in for the game's ranking server (ranking.cgi), which can't be had here. It answers the
// form that GameHelper.Ranking posts: with mode=regist it records name, score, date and the caller's
// host; either way it answers with a result element and the ranking, best score first. It keeps
// the entries while it runs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace RankingServer
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<XElement> entries = new List<XElement>();

        // prefix is the address to listen at, such as http://127.0.0.1:8080/.
        public Server(string prefix)
        {
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                body = reader.ReadToEnd();
            }
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            var response = new XElement("response");
            lock (entries)
            {
                string result = form["mode"] == "regist"
                    ? Register(form["name"], form["score"], context.Request.RemoteEndPoint.Address.ToString())
                    : "OK";
                response.Add(new XElement("result", result));
                response.Add(entries.OrderByDescending(e => (uint)e.Attribute("score")));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(response.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // Returns OK, or the code of what is wrong with the entry.
        private string Register(string name, string score, string host)
        {
            uint value;
            if (string.IsNullOrEmpty(name))
            {
                return "NO_NAME";
            }
            if (!uint.TryParse(score, NumberStyles.None, CultureInfo.InvariantCulture, out value))
            {
                return "BAD_SCORE";
            }
            entries.Add(new XElement("ranking",
                new XAttribute("name", name),
                new XAttribute("score", value),
                new XAttribute("date", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)),
                new XAttribute("host", host)));
            return "OK";
        }
    }

    public static class Program
    {
        // The argument is the address to listen at; it serves until the process is ended.
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
            new Server(prefix).Start();
            Console.WriteLine("ranking server at " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
