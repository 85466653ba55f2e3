// Stand-in for the UnityHTTP library's HTTP.Request / HTTP.Response (not shipped with the scripts).
// Only what CNetworkCallGetConfigData calls: new Request(method, url), Send(), isDone and
// response.Text. The request is real HTTP (System.Net.Http) on a background task; when
// UnityEngine.Engine.ServerRedirect is set, the URL's scheme, host and port are replaced by it
// (path and query kept). A request that fails ends with isDone true and response null, as UnityHTTP
// does; the failure is logged once when isDone is first seen true.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace HTTP
{
	public class Request
	{
		private static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseProxy = false });

		private readonly string m_method;
		private readonly string m_uri;
		private volatile bool m_isDone;
		private volatile Response m_response;
		private volatile string m_failure;
		private bool m_failureLogged;

		public Request(string method, string uri)
		{
			m_method = method;
			m_uri = uri;
		}

		/// <summary>True once the answer (or the failure) is in.</summary>
		public bool isDone
		{
			get
			{
				bool l_done = m_isDone;
				if (l_done && m_failure != null && !m_failureLogged)
				{
					m_failureLogged = true;
					UnityEngine.Debug.LogWarning("HTTP.Request " + m_method + " " + m_uri + " failed: " + m_failure);
				}
				return l_done;
			}
		}

		/// <summary>The answer, whatever its status; null until done and after a failure.</summary>
		public Response response { get { return m_response; } }

		/// <summary>Starts the request; it runs in the background and isDone turns true when it ends.</summary>
		public void Send()
		{
			string l_url = UnityEngine.Engine.ApplyServerRedirect(m_uri);
			HttpMethod l_method = new HttpMethod(m_method.ToUpperInvariant());
			Task.Run(async () =>
			{
				try
				{
					using (HttpRequestMessage l_message = new HttpRequestMessage(l_method, l_url))
					using (HttpResponseMessage l_answer = await s_client.SendAsync(l_message).ConfigureAwait(false))
					{
						byte[] l_bytes = await l_answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						m_response = new Response(l_bytes);
					}
				}
				catch (Exception l_error)
				{
					m_failure = l_error.GetType().Name + ": " + l_error.Message;
				}
				m_isDone = true;
			});
		}
	}

	public class Response
	{
		private readonly byte[] m_bytes;

		internal Response(byte[] a_bytes)
		{
			m_bytes = a_bytes;
		}

		/// <summary>The body as UTF-8 text.</summary>
		public string Text { get { return Encoding.UTF8.GetString(m_bytes); } }
	}
}
