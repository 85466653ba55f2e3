// Stand-in for UnityEngine.WWW / WWWForm / AssetBundle / AssetBundleCreateRequest / Caching: real HTTP (GET, or a
// form-urlencoded POST) on a background task, with the URL's scheme, host and port replaced by Engine.ServerRedirect
// when it is set; file:// URLs read the file. error is null on success, "404 Not Found" style status text otherwise.
// Asset bundles hold no content: their assets are blank placeholders (see Resources).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>A download (or form post) running in the background; yield it in a coroutine to wait for it.</summary>
	public sealed class WWW : IDisposable
	{
		private static readonly HttpClient s_client = CreateClient();

		private static int s_pending;

		/// <summary>Stand-in: requests still running (the start lets a frame wait for this machine's answers).</summary>
		public static int Pending { get { return Volatile.Read(ref s_pending); } }

		private readonly string m_url;
		private readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		private readonly bool m_wantsBundle;
		private byte[] m_bytes;
		private string m_error;
		private string m_text;
		private volatile bool m_isDone;
		private bool m_disposed;
		private Texture2D m_texture;
		private AssetBundle m_assetBundle;

		private static HttpClient CreateClient()
		{
			// No proxy: the redirect target is this machine.
			HttpClient l_client = new HttpClient(new HttpClientHandler { UseProxy = false });
			l_client.Timeout = TimeSpan.FromSeconds(30);
			return l_client;
		}

		/// <summary>GET.</summary>
		public WWW(string a_url) : this(a_url, null, false) { }

		/// <summary>POST of the form's fields (application/x-www-form-urlencoded).</summary>
		public WWW(string a_url, WWWForm a_form) : this(a_url, a_form == null ? null : a_form.Encode(), false) { }

		private WWW(string a_url, byte[] a_postData, bool a_wantsBundle)
		{
			m_url = a_url;
			m_wantsBundle = a_wantsBundle;
			string l_target = Engine.ApplyServerRedirect(a_url);
			Interlocked.Increment(ref s_pending);
			Task.Run(() => Fetch(l_target, a_postData));
		}

		/// <summary>Downloads an asset bundle (no cache here: always fetched).</summary>
		public static WWW LoadFromCacheOrDownload(string a_url, int a_version)
		{
			return new WWW(a_url, null, true);
		}

		public string url { get { return m_url; } }

		/// <summary>True once the response (or the failure) is in; set from the background, like Unity's.</summary>
		public bool isDone { get { return m_isDone; } }

		/// <summary>Null on success, else the HTTP status ("404 Not Found") or what went wrong.</summary>
		public string error { get { return m_isDone ? m_error : null; } }

		/// <summary>The body as UTF-8 text ("" until done).</summary>
		public string text
		{
			get
			{
				if (!m_isDone || m_bytes == null)
					return "";
				if (m_text == null)
				{
					using (StreamReader l_reader = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true))
						m_text = l_reader.ReadToEnd();
				}
				return m_text;
			}
		}

		public byte[] bytes { get { return m_isDone && m_bytes != null ? m_bytes : new byte[0]; } }

		/// <summary>A blank texture (the PNG's size when the body is a PNG).</summary>
		public Texture2D texture
		{
			get
			{
				if (m_texture == null)
				{
					int l_width = 8;
					int l_height = 8;
					byte[] l_data = bytes;
					if (l_data.Length >= 24 && l_data[0] == 0x89 && l_data[1] == (byte)'P' && l_data[2] == (byte)'N' && l_data[3] == (byte)'G')
					{
						l_width = (l_data[16] << 24) | (l_data[17] << 16) | (l_data[18] << 8) | l_data[19];
						l_height = (l_data[20] << 24) | (l_data[21] << 16) | (l_data[22] << 8) | l_data[23];
						if (l_width <= 0 || l_height <= 0 || l_width > 4096 || l_height > 4096)
						{
							l_width = 8;
							l_height = 8;
						}
					}
					m_texture = new Texture2D(l_width, l_height);
				}
				return m_texture;
			}
		}

		/// <summary>A blank bundle once the download succeeded; null while running or after an error.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!m_isDone || m_error != null)
					return null;
				if ((object)m_assetBundle == null)
					m_assetBundle = new AssetBundle(m_url);
				return m_assetBundle;
			}
		}

		public void Dispose()
		{
			if (m_disposed)
				return;
			m_disposed = true;
			m_cancel.Cancel();
		}

		private async Task Fetch(string a_url, byte[] a_postData)
		{
			try
			{
				Uri l_uri;
				if (Uri.TryCreate(a_url, UriKind.Absolute, out l_uri) && l_uri.IsFile)
				{
					if (File.Exists(l_uri.LocalPath))
						m_bytes = File.ReadAllBytes(l_uri.LocalPath);
					else
						m_error = "Couldn't open file " + l_uri.LocalPath;
					return;
				}
				using (HttpRequestMessage l_request = new HttpRequestMessage(a_postData == null ? HttpMethod.Get : HttpMethod.Post, a_url))
				{
					if (a_postData != null)
					{
						ByteArrayContent l_content = new ByteArrayContent(a_postData);
						l_content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
						l_request.Content = l_content;
					}
					using (HttpResponseMessage l_response = await s_client.SendAsync(l_request, m_cancel.Token).ConfigureAwait(false))
					{
						m_bytes = await l_response.Content.ReadAsByteArrayAsync(m_cancel.Token).ConfigureAwait(false);
						if (!l_response.IsSuccessStatusCode)
							m_error = (int)l_response.StatusCode + " " + l_response.ReasonPhrase;
					}
				}
			}
			catch (OperationCanceledException)
			{
				m_error = m_disposed ? "Request aborted" : "Request timeout";
			}
			catch (Exception l_exception)
			{
				Exception l_inner = l_exception;
				while (l_inner.InnerException != null)
					l_inner = l_inner.InnerException;
				m_error = l_inner.Message;
				if (string.IsNullOrEmpty(m_error))
					m_error = l_exception.Message;
			}
			finally
			{
				m_isDone = true;
				Interlocked.Decrement(ref s_pending);
			}
		}
	}

	/// <summary>Form fields for a WWW POST.</summary>
	public sealed class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public WWWForm() { }

		public void AddField(string a_fieldName, string a_value)
		{
			m_fields.Add(new KeyValuePair<string, string>(a_fieldName, a_value ?? ""));
		}

		public void AddField(string a_fieldName, int a_value)
		{
			AddField(a_fieldName, a_value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>application/x-www-form-urlencoded body (UTF-8).</summary>
		internal byte[] Encode()
		{
			StringBuilder l_body = new StringBuilder();
			foreach (KeyValuePair<string, string> l_field in m_fields)
			{
				if (l_body.Length > 0)
					l_body.Append('&');
				l_body.Append(Uri.EscapeDataString(l_field.Key)).Append('=').Append(Uri.EscapeDataString(l_field.Value));
			}
			return Encoding.UTF8.GetBytes(l_body.ToString());
		}
	}

	/// <summary>A downloaded bundle; its assets are blank placeholders of the asked kind.</summary>
	public class AssetBundle : Object
	{
		private readonly string m_url;
		private readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
		private Object m_mainAsset;

		internal AssetBundle(string a_url)
		{
			m_url = a_url ?? "";
			name = Path.GetFileNameWithoutExtension(StripQuery(m_url));
		}

		/// <summary>
		/// Stand-in: picks the main asset for a bundle URL (null: a texture for .png/.jpg/.jpeg names, else a prefab
		/// GameObject named after the file).
		/// </summary>
		public static Func<string, Object> MainAssetFactory { get; set; }

		public Object mainAsset
		{
			get
			{
				if (!IsAlive(m_mainAsset))
				{
					Func<string, Object> l_factory = MainAssetFactory;
					m_mainAsset = l_factory != null ? l_factory(m_url) : DefaultMainAsset();
				}
				return m_mainAsset;
			}
		}

		private Object DefaultMainAsset()
		{
			string l_file = StripQuery(m_url).ToLowerInvariant();
			Type l_kind = l_file.EndsWith(".png") || l_file.EndsWith(".jpg") || l_file.EndsWith(".jpeg") ? typeof(Texture2D) : typeof(GameObject);
			return Resources.Placeholder(name, l_kind);
		}

		private static string StripQuery(string a_url)
		{
			int l_query = a_url.IndexOf('?');
			return l_query >= 0 ? a_url.Substring(0, l_query) : a_url;
		}

		/// <summary>A blank asset of the type, named a_name (the same one for repeated loads).</summary>
		public Object Load(string a_name, Type a_type)
		{
			string l_key = (a_type == null ? "" : a_type.FullName) + "|" + a_name;
			Object l_asset;
			if (m_loaded.TryGetValue(l_key, out l_asset) && IsAlive(l_asset))
				return l_asset;
			l_asset = Resources.Placeholder(a_name ?? "", a_type ?? typeof(GameObject));
			if ((object)l_asset != null)
				m_loaded[l_key] = l_asset;
			return l_asset;
		}

		/// <summary>Frees the bundle; with true the assets loaded from it are destroyed too.</summary>
		public void Unload(bool a_unloadAllLoadedObjects)
		{
			if (a_unloadAllLoadedObjects)
			{
				foreach (Object l_asset in m_loaded.Values)
					Engine.DestroyNow(l_asset);
				Engine.DestroyNow(m_mainAsset);
				m_mainAsset = null;
			}
			m_loaded.Clear();
		}
	}

	/// <summary>An asset bundle being made (finishes at once here).</summary>
	public class AssetBundleCreateRequest : AsyncOperation
	{
	}

	/// <summary>The download cache.</summary>
	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}
