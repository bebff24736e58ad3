// Stands in for Unity's WWW: a GET, or a POST of bytes with headers, over HttpClient; a coroutine may wait on it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		readonly string url;
		string _text = "", _error;

		public WWW(string url) : this(url, null, null) { }

		/// <summary>POSTs postData when it is not null, otherwise GETs.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
				request.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			Task.Run(() => send(request));
		}

		async Task send(HttpRequestMessage request) {
			try {
				using (HttpResponseMessage response = await client.SendAsync(request)) {
					_text = System.Text.Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync());
					if (!response.IsSuccessStatusCode)
						_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				_error = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		/// <summary>The response body; empty until done.</summary>
		public string text { get { return done ? _text : ""; } }
		/// <summary>The downloaded image as a texture of Unity's error-texture size (nothing reads its pixels).</summary>
		public Texture2D texture {
			get { return new Texture2D(8, 8) { name = url }; }
		}

		/// <summary>Null on success, otherwise the HTTP status or the connection failure.</summary>
		public string error { get { return done ? _error : null; } }
	}
}
