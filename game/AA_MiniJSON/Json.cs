using System.Collections.Generic;
using System.Text.Json;

namespace AA_MiniJSON {
	/// <summary>
	/// Reads JSON into plain objects: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long for whole
	/// numbers, double for others, bool and null. Text that isn't JSON gives null.
	/// </summary>
	public static class Json {
		public static object Deserialize(string json) {
			try {
				using (JsonDocument document = JsonDocument.Parse(json)) {
					return Read(document.RootElement);
				}
			}
			catch (JsonException) {
				return null;
			}
		}
		
		static object Read(JsonElement element) {
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> obj = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
					obj[property.Name] = Read(property.Value);
				return obj;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(Read(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long whole;
				if (element.TryGetInt64(out whole))
					return whole;
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
