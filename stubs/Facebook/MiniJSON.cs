// Stand-in for the Facebook SDK's MiniJSON (Facebook.MiniJSON.Json), handing on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Objects come back as Dictionary&lt;string,object&gt;, arrays as List&lt;object&gt;, integers as long,
		/// other numbers as double. Null input gives null; invalid JSON throws JsonException.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null) {
				return null;
			}
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return read(doc.RootElement);
			}
		}

		private static object read(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject()) {
					dict[p.Name] = read(p.Value);
				}
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray()) {
					list.Add(read(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				if (e.TryGetInt64(out l)) {
					return l;
				}
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		/// <summary>
		/// Writes dictionaries, lists, strings, numbers, bools and null; any other value is written as
		/// its ToString() text.
		/// </summary>
		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(plain(obj));
		}

		private static object plain(object obj)
		{
			if (obj == null || obj is string || obj is bool || obj is char) {
				return obj;
			}
			if (obj is IDictionary) {
				var dict = new Dictionary<string, object>();
				foreach (DictionaryEntry entry in (IDictionary)obj) {
					dict[entry.Key.ToString()] = plain(entry.Value);
				}
				return dict;
			}
			if (obj is IEnumerable) {
				var list = new List<object>();
				foreach (object item in (IEnumerable)obj) {
					list.Add(plain(item));
				}
				return list;
			}
			if (obj.GetType().IsPrimitive || obj is decimal) {
				return obj;
			}
			return obj.ToString();
		}
	}
}
