// Stand-in for the Unity engine's WWW and WWWForm over HttpClient, redirected to UNITY_SERVER (not Unity's code).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		StringBuilder sb = new StringBuilder();
		public void AddField(string fieldName, string value) { if (sb.Length > 0) sb.Append('&'); sb.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value ?? "")); }
		public byte[] data => Encoding.UTF8.GetBytes(sb.ToString());
		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly Task task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		public readonly string url;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			// Unity's WWW fetches the URL itself; here the request goes to UNITY_SERVER with the
			// URL's host, path and query appended, and with no server set it fails at once with an
			// error.
			string server = Environment.GetEnvironmentVariable("UNITY_SERVER");
			if (string.IsNullOrEmpty(server)) { m_Error = "Cannot resolve destination host"; task = Task.CompletedTask; return; }
			task = Task.Run(() => Send(server, postData, headers));
		}

		async Task Send(string server, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri u = new Uri(url);
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, server.TrimEnd('/') + "/" + u.Host + u.PathAndQuery);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) { req.Content ??= new ByteArrayContent(new byte[0]); req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using (HttpResponseMessage res = await client.SendAsync(req, cancel.Token))
				{
					m_Bytes = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { m_Error = e is OperationCanceledException && !cancel.IsCancellationRequested ? "Request timeout" : e.Message; }
		}

		internal void Wait() { try { task.Wait(TimeSpan.FromSeconds(40)); } catch (Exception) { } }
		public bool isDone => task.IsCompleted;
		public string error => isDone ? m_Error : null;
		public byte[] bytes => isDone ? m_Bytes : new byte[0];
		public string text => isDone ? Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF') : "";
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); LoadImageIntoTexture(t); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { if (isDone) tex.LoadImage(m_Bytes); }
		public void Dispose() { if (!task.IsCompleted) cancel.Cancel(); }
	}
}
