// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP request through HttpClient (a
// body makes it a POST), done in the background; isDone turns true when the reply is in, at the
// earliest in the frame after the request was made, as the engine updates it between frames. The
// reply's headers are keyed in capitals, with the status line under STATUS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true });
		private readonly Task task;
		private readonly int frameMade = Time.frameCount;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Task.Run(() => Send(url, postData, headers));
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { return task.IsCompleted && Time.frameCount > frameMade; }
		}

		public string error { get; private set; }

		public byte[] bytes { get; private set; } = new byte[0];

		public int bytesDownloaded
		{
			get { return bytes.Length; }
		}

		public string text
		{
			get { return isDone ? Encoding.UTF8.GetString(bytes) : ""; }
		}

		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where disposing a WWW releases it and aborts a
		/// download still pending.
		/// </summary>
		public void Dispose()
		{
		}

		private async Task Send(string address, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri = new Uri(address);
				if (uri.IsFile)
				{
					bytes = File.ReadAllBytes(uri.LocalPath);
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
				{
					if (request.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(header.Key);
						request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
					else
						request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					bytes = await response.Content.ReadAsByteArrayAsync();
					Dictionary<string, string> received = new Dictionary<string, string>();
					received["STATUS"] = string.Format("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.ReasonPhrase);
					foreach (var header in response.Headers.Concat(response.Content.Headers))
						received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
					responseHeaders = received;
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.InnerException?.Message ?? e.Message;
			}
		}
	}

	public class WWWForm
	{
		private readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
