// Stand-in for BestHTTP's HTTPRequest: a request sent through System.Net.Http that calls back with an HTTPResponse.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
	public sealed class HTTPRequest
	{
		static readonly HttpClient client = new HttpClient();

		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; private set; }
		public OnRequestFinishedDelegate Callback { get; set; }
		public byte[] RawData { get; set; }
		public TimeSpan Timeout { get; set; }
		public HTTPResponse Response { get; private set; }
		public Exception Exception { get; private set; }
		public bool IsDone { get; private set; }

		Dictionary<string, string> headers = new Dictionary<string, string>();

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			Callback = callback;
			Timeout = TimeSpan.FromSeconds(60);
		}

		public void SetHeader(string name, string value)
		{
			headers[name] = value;
		}

		/// <summary>
		/// Sends the request. With a synchronization context on the calling thread (the main loop), the
		/// request runs in the background and the callback is posted back to that thread; without one the
		/// request completes before Send returns.
		/// </summary>
		public HTTPRequest Send()
		{
			SynchronizationContext context = SynchronizationContext.Current;
			if (context == null)
			{
				Run().GetAwaiter().GetResult();
				Finish();
			}
			else
			{
				Task.Run(Run).ContinueWith(t => context.Post(_ => Finish(), null));
			}
			return this;
		}

		async Task Run()
		{
			try
			{
				using (HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri))
				{
					foreach (KeyValuePair<string, string> kv in headers)
						msg.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
					if (RawData != null)
						msg.Content = new ByteArrayContent(RawData);

					using (CancellationTokenSource cts = new CancellationTokenSource(Timeout))
					using (HttpResponseMessage res = await client.SendAsync(msg, cts.Token).ConfigureAwait(false))
					{
						byte[] data = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						Dictionary<string, List<string>> resHeaders = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
						foreach (KeyValuePair<string, IEnumerable<string>> h in res.Headers)
							resHeaders[h.Key] = new List<string>(h.Value);
						foreach (KeyValuePair<string, IEnumerable<string>> h in res.Content.Headers)
							resHeaders[h.Key] = new List<string>(h.Value);
						Response = new HTTPResponse((int)res.StatusCode, res.ReasonPhrase, data, resHeaders);
					}
				}
			}
			catch (Exception e)
			{
				Exception = e;
				Response = null;
			}
		}

		void Finish()
		{
			IsDone = true;
			if (Callback != null)
				Callback(this, Response);
		}
	}
}
