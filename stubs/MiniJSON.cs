// Small working replacement for the MiniJSON plug-in, which is not in the repository: Deserialize
// hands the parsing on to System.Text.Json and gives back objects as Dictionary<string, object>
// in the text's key order, arrays as List<object>, numbers as long or double, strings, bools and
// null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize (string json)
		{
			using (JsonDocument document = JsonDocument.Parse (json)) {
				return Convert (document.RootElement);
			}
		}

		private static object Convert (JsonElement e)
		{
			long number;
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> members = new Dictionary<string, object> ();
				foreach (JsonProperty p in e.EnumerateObject ()) {
					members [p.Name] = Convert (p.Value);
				}
				return members;
			case JsonValueKind.Array:
				return e.EnumerateArray ().Select (Convert).ToList ();
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Number:
				return e.TryGetInt64 (out number) ? (object)number : e.GetDouble ();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return e.GetBoolean ();
			default:
				return null;
			}
		}
	}
}
