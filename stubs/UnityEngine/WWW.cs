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
		byte[] _bytes = new byte[0];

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
					_bytes = await response.Content.ReadAsByteArrayAsync();
					_text = System.Text.Encoding.UTF8.GetString(_bytes);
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
		/// <summary>The downloaded image's size read from its PNG or JPEG header; 8x8 (Unity's error texture) for anything else.</summary>
		public Texture2D texture {
			get {
				byte[] b = done ? _bytes : new byte[0];
				int w = 8, h = 8;
				if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P') {
					w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
					h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
				} else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8) {
					for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
						if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) {
							h = b[i + 5] << 8 | b[i + 6];
							w = b[i + 7] << 8 | b[i + 8];
							break;
						}
				}
				return new Texture2D(w, h) { name = url };
			}
		}

		/// <summary>Null on success, otherwise the HTTP status or the connection failure.</summary>
		public string error { get { return done ? _error : null; } }
	}
}
