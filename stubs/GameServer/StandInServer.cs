// Stands in for the game's web server (index.php, ping.php, inapp.php and the cross-promotion host): an in-process
// HTTP listener on 127.0.0.1 that answers from state kept in memory (and in a file when the host names one). This
// file: the transport and the routing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// The game-server stand-in. Start it, then point the engine stand-in's ServerRedirect at the URL it returns:
    /// every URL the game builds (game server, promo host, picture host) then lands here with its path kept.
    /// index.php answers the class/method calls the game's network handlers make (form fields class, method, uid,
    /// platform, postdata; GetConfigData sends them as a GET query); ping.php answers "true"; inapp.php never
    /// verifies a purchase; the promo host answers an empty body, which the game reads as no ad; a path ending in a
    /// mesh asset the catalogue names answers a blank placeholder bundle; any other path is not found.
    /// </summary>
    public sealed partial class StandInServer
    {
        private readonly object m_lock = new object();
        private HttpListener m_listener;
        private Thread m_thread;

        /// <summary>Base URL ("http://127.0.0.1:port") once started, else null.</summary>
        private string BaseUrl { get; set; }

        /// <summary>When false, ping.php answers "false" (the game then behaves as offline).</summary>
        public bool Online { get; set; } = true;

        /// <summary>This many index.php calls from now on answer "500 Internal Server Error".</summary>
        public int FailNextCalls { get; set; }

        private readonly List<ServerCall> m_calls = new List<ServerCall>();

        /// <summary>Every index.php call received, in order.</summary>
        public IReadOnlyList<ServerCall> Calls
        {
            get { lock (m_lock) { return m_calls.ToArray(); } }
        }

        /// <summary>
        /// Reads the state from StateFile (when there is one), starts listening on a free port of 127.0.0.1 and returns
        /// the base URL.
        /// </summary>
        public string Start()
        {
            if (BaseUrl != null)
            {
                return BaseUrl;
            }
            LoadState();
            TcpListener l_probe = new TcpListener(IPAddress.Loopback, 0);
            l_probe.Start();
            int l_port = ((IPEndPoint)l_probe.LocalEndpoint).Port;
            l_probe.Stop();

            m_listener = new HttpListener();
            m_listener.Prefixes.Add("http://127.0.0.1:" + l_port + "/");
            m_listener.Start();
            BaseUrl = "http://127.0.0.1:" + l_port;
            m_thread = new Thread(Serve) { IsBackground = true, Name = "GameServer.StandInServer" };
            m_thread.Start();
            return BaseUrl;
        }

        /// <summary>Stops listening; the state is kept.</summary>
        public void Stop()
        {
            if (m_listener != null)
            {
                try { m_listener.Stop(); m_listener.Close(); } catch (Exception) { }
                m_listener = null;
            }
            BaseUrl = null;
        }

        private void Serve()
        {
            HttpListener l_listener = m_listener;
            while (l_listener != null && l_listener.IsListening)
            {
                HttpListenerContext l_context;
                try
                {
                    l_context = l_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(l_context));
            }
        }

        private void Answer(HttpListenerContext a_context)
        {
            int l_status = 200;
            string l_body;
            try
            {
                string l_path = a_context.Request.Url.AbsolutePath;
                Dictionary<string, string> l_fields = ReadFields(a_context.Request);
                string l_file = l_path.Substring(l_path.LastIndexOf('/') + 1);
                lock (m_lock)
                {
                    if (l_file == "ping.php")
                    {
                        l_body = Online ? "true" : "false";
                    }
                    else if (l_file == "index.php" && FailNextCalls > 0)
                    {
                        FailNextCalls--;
                        m_calls.Add(new ServerCall(Field(l_fields, "class"), Field(l_fields, "method"), 0, Field(l_fields, "postdata")));
                        l_status = 500;
                        l_body = "500 Internal Server Error";
                    }
                    else if (l_file == "index.php")
                    {
                        l_body = Dispatch(l_fields);
                        SaveState();
                    }
                    else if (l_file == "inapp.php")
                    {
                        // A receipt is never verified here, so the game never gets the callback that grants it.
                        l_status = 402;
                        l_body = "{\"error\":\"purchase not verified\"}";
                    }
                    else if (l_path.Contains("getPromotion"))
                    {
                        l_body = string.Empty;
                    }
                    else if (IsCatalogueBundle(l_file))
                    {
                        // The asset server's bundle of a mesh asset the catalogue names: a blank placeholder.
                        l_body = "placeholder bundle " + l_file;
                    }
                    else
                    {
                        l_status = 404;
                        l_body = "not found";
                    }
                }
            }
            catch (Exception e)
            {
                l_status = 500;
                l_body = "500 Internal Server Error: " + e.Message;
            }
            try
            {
                byte[] l_bytes = Encoding.UTF8.GetBytes(l_body);
                a_context.Response.StatusCode = l_status;
                a_context.Response.ContentType = "text/plain; charset=utf-8";
                a_context.Response.ContentLength64 = l_bytes.Length;
                a_context.Response.OutputStream.Write(l_bytes, 0, l_bytes.Length);
                a_context.Response.OutputStream.Close();
            }
            catch (Exception)
            {
            }
        }

        private string Dispatch(Dictionary<string, string> a_fields)
        {
            string l_class = Field(a_fields, "class");
            string l_method = Field(a_fields, "method");
            string l_post = Field(a_fields, "postdata");
            int l_formUid;
            int.TryParse(Field(a_fields, "uid"), out l_formUid);
            m_calls.Add(new ServerCall(l_class, l_method, l_formUid, l_post));

            JsonObject l_in = null;
            if (!string.IsNullOrEmpty(l_post))
            {
                l_in = JsonNode.Parse(l_post) as JsonObject;
            }
            if (l_in == null)
            {
                l_in = new JsonObject();
            }
            JsonNode l_out = Call(l_class + "/" + l_method, l_in, l_formUid);
            return l_out == null ? "{\"error\":\"unknown call\"}" : l_out.ToJsonString();
        }

        private static string Field(Dictionary<string, string> a_fields, string a_name)
        {
            string l_value;
            return a_fields.TryGetValue(a_name, out l_value) ? l_value : null;
        }

        /// <summary>Query fields, then the form body (url-encoded or multipart), as the engine stand-in posts it.</summary>
        private static Dictionary<string, string> ReadFields(HttpListenerRequest a_request)
        {
            Dictionary<string, string> l_fields = new Dictionary<string, string>();
            string l_query = a_request.Url.Query;
            if (l_query.StartsWith("?"))
            {
                ReadUrlEncoded(l_query.Substring(1), l_fields, false);
            }
            if (!a_request.HasEntityBody)
            {
                return l_fields;
            }
            byte[] l_body;
            using (MemoryStream l_stream = new MemoryStream())
            {
                a_request.InputStream.CopyTo(l_stream);
                l_body = l_stream.ToArray();
            }
            string l_type = a_request.ContentType ?? string.Empty;
            int l_boundaryAt = l_type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (l_type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) && l_boundaryAt >= 0)
            {
                ReadMultipart(Encoding.UTF8.GetString(l_body), l_type.Substring(l_boundaryAt + 9).Trim('"'), l_fields);
            }
            else
            {
                ReadUrlEncoded(Encoding.UTF8.GetString(l_body), l_fields, true);
            }
            return l_fields;
        }

        private static void ReadUrlEncoded(string a_text, Dictionary<string, string> a_fields, bool a_plusIsSpace)
        {
            foreach (string l_pair in a_text.Split('&'))
            {
                if (l_pair.Length == 0)
                {
                    continue;
                }
                int l_eq = l_pair.IndexOf('=');
                string l_name = l_eq < 0 ? l_pair : l_pair.Substring(0, l_eq);
                string l_value = l_eq < 0 ? string.Empty : l_pair.Substring(l_eq + 1);
                // GetConfigData puts raw JSON in the query, so a '+' there is kept; a form body follows the form rules.
                a_fields[Uri.UnescapeDataString(l_name)] = a_plusIsSpace ? WebUtility.UrlDecode(l_value) : Uri.UnescapeDataString(l_value);
            }
        }

        private static void ReadMultipart(string a_text, string a_boundary, Dictionary<string, string> a_fields)
        {
            foreach (string l_part in a_text.Split(new[] { "--" + a_boundary }, StringSplitOptions.None))
            {
                int l_headerEnd = l_part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                int l_nameAt = l_part.IndexOf("name=\"", StringComparison.Ordinal);
                if (l_headerEnd < 0 || l_nameAt < 0 || l_nameAt > l_headerEnd)
                {
                    continue;
                }
                int l_nameEnd = l_part.IndexOf('"', l_nameAt + 6);
                string l_value = l_part.Substring(l_headerEnd + 4);
                if (l_value.EndsWith("\r\n"))
                {
                    l_value = l_value.Substring(0, l_value.Length - 2);
                }
                a_fields[l_part.Substring(l_nameAt + 6, l_nameEnd - l_nameAt - 6)] = l_value;
            }
        }
    }

    /// <summary>One index.php call as received: class, method, the form uid and the postdata text.</summary>
    public sealed class ServerCall
    {
        public ServerCall(string a_class, string a_method, int a_formUid, string a_postData)
        {
            Class = a_class;
            Method = a_method;
            FormUid = a_formUid;
            PostData = a_postData;
        }

        public string Class { get; }
        public string Method { get; }
        public int FormUid { get; }
        public string PostData { get; }

        public override string ToString()
        {
            return Class + "/" + Method + " uid=" + FormUid + " " + PostData;
        }
    }
}
