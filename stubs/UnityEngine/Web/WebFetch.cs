// Stand-in for the download machinery behind Unity's WWW and UnityWebRequest (Unity engine): one HTTP GET off the main thread.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// One GET with the shared HttpClient. The background task only sets fields; the main thread polls them.
	/// The environment variable UNITY_WEB_ROOT (e.g. http://127.0.0.1:8480), read at each request, replaces
	/// the scheme, host and port of http(s) URLs; path and query are kept. Unset, URLs are used as they are.
	/// </summary>
	internal sealed class WebFetch
	{
		static readonly HttpClient Client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		readonly object gate = new object();
		readonly CancellationTokenSource cts = new CancellationTokenSource();
		volatile bool done;
		bool aborted;
		long received;
		long length = -1;

		internal byte[] Data;
		internal string Error;
		internal long ResponseCode;
		internal bool NetworkError;
		internal bool HttpError;

		internal bool Done { get { return done; } }
		internal long Received { get { return Interlocked.Read(ref received); } }

		internal float Progress
		{
			get
			{
				if (done)
					return 1f;
				long total = Interlocked.Read(ref length);
				if (total <= 0)
					return 0f;
				return Math.Min(1f, (float)Received / total);
			}
		}

		/// <summary>Starts the GET; timeoutSeconds 0 means none. onSuccess runs on the background thread.</summary>
		internal void Start(string url, int timeoutSeconds, Action<byte[]> onSuccess)
		{
			if (timeoutSeconds > 0)
				cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
			string target = Rewrite(url);
			Task.Run(() => Run(target, onSuccess));
		}

		/// <summary>A fetch that is complete at once with the given body (a cached copy).</summary>
		internal static WebFetch Completed(byte[] data)
		{
			WebFetch f = new WebFetch();
			Interlocked.Exchange(ref f.received, data.Length);
			Interlocked.Exchange(ref f.length, data.Length);
			f.Finish(data, 200, null, false, false);
			return f;
		}

		async Task Run(string url, Action<byte[]> onSuccess)
		{
			try
			{
				using (HttpResponseMessage response = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cts.Token))
				{
					long code = (long)response.StatusCode;
					Interlocked.Exchange(ref length, response.Content.Headers.ContentLength ?? -1);
					MemoryStream body = new MemoryStream();
					using (Stream stream = await response.Content.ReadAsStreamAsync(cts.Token))
					{
						byte[] buffer = new byte[16384];
						int n;
						while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, cts.Token)) > 0)
						{
							body.Write(buffer, 0, n);
							Interlocked.Add(ref received, n);
						}
					}
					byte[] data = body.ToArray();
					if (code >= 400)
					{
						Finish(data, code, "HTTP/1.1 " + code + " " + response.ReasonPhrase, false, true);
						return;
					}
					if (onSuccess != null)
						onSuccess(data);
					Finish(data, code, null, false, false);
				}
			}
			catch (Exception e)
			{
				string message;
				lock (gate)
				{
					if (aborted)
						message = "Request aborted";
					else if (cts.IsCancellationRequested)
						message = "Request timeout";
					else
						message = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				Finish(null, 0, message, true, false);
			}
		}

		void Finish(byte[] data, long code, string error, bool networkError, bool httpError)
		{
			lock (gate)
			{
				if (done)
					return;
				Data = data;
				ResponseCode = code;
				Error = error;
				NetworkError = networkError;
				HttpError = httpError;
				done = true;
			}
		}

		/// <summary>Cancels a running fetch; it then reports the network error "Request aborted".</summary>
		internal void Abort()
		{
			lock (gate)
			{
				if (done)
					return;
				aborted = true;
			}
			Finish(null, 0, "Request aborted", true, false);
			cts.Cancel();
		}

		internal static string Rewrite(string url)
		{
			string root = Environment.GetEnvironmentVariable("UNITY_WEB_ROOT");
			if (string.IsNullOrEmpty(root))
				return url;
			Uri u;
			Uri r;
			if (!Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != Uri.UriSchemeHttp && u.Scheme != Uri.UriSchemeHttps))
				return url;
			if (!Uri.TryCreate(root, UriKind.Absolute, out r))
				return url;
			return r.GetLeftPart(UriPartial.Authority) + u.PathAndQuery;
		}

		/// <summary>UTF-8 text of a body; a byte order mark is dropped.</summary>
		internal static string Decode(byte[] data)
		{
			if (data == null)
				return string.Empty;
			using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
				return reader.ReadToEnd();
		}

		/// <summary>Last path segment of a URL, without query or fragment: ".../Win/a/sounds?x=1" gives "sounds".</summary>
		internal static string FileName(string url)
		{
			if (url == null)
				return string.Empty;
			int cut = url.IndexOfAny(new char[] { '?', '#' });
			if (cut >= 0)
				url = url.Substring(0, cut);
			int slash = url.LastIndexOfAny(new char[] { '/', '\\' });
			return slash >= 0 ? url.Substring(slash + 1) : url;
		}
	}
}
