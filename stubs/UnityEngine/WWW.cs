// Stand-in for the Unity engine: an HTTP request that runs in the background; a coroutine yields it to wait.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Sends the request on a background task and exposes the result through properties read under
	/// a lock.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly object gate = new object();
		bool done;
		string failure;
		byte[] body;
		Texture2D image;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Start(url, postData, headers);
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { lock (gate) return done; }
		}

		public float progress
		{
			// Progress is only 0 or 1 in this stub, unlike Unity, which reports intermediate
			// download progress.
			get { return isDone ? 1f : 0f; }
		}

		public string error
		{
			get { lock (gate) return failure; }
		}

		public byte[] bytes
		{
			get { lock (gate) return body ?? new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get
			{
				// This stub builds the texture once and reuses it, whereas Unity allocates a new
				// Texture2D on each read.
				if (image == null)
				{
					image = new Texture2D(2, 2);
					image.LoadImage(bytes);
				}
				return image;
			}
		}

		void Start(string address, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
				if (postData != null)
					request.Content = new ByteArrayContent(postData);
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
				return;
			}
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
					{
						byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						Finish(data, response.IsSuccessStatusCode ? null : ((int)response.StatusCode) + " " + response.ReasonPhrase);
					}
				}
				catch (Exception e)
				{
					Finish(null, e.GetBaseException().Message);
				}
			});
		}

		void Finish(byte[] data, string err)
		{
			lock (gate)
			{
				body = data;
				failure = err;
				done = true;
			}
		}

		/// <summary>
		/// Disposing does nothing in this stub, unlike Unity, which aborts the request.
		/// </summary>
		public void Dispose()
		{
		}

		public static string EscapeURL(string s)
		{
			return EscapeURL(s, Encoding.UTF8);
		}

		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null)
				return null;
			StringBuilder sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}

		public static string UnEscapeURL(string s)
		{
			return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
		}
	}
}
