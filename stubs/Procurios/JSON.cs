// Stands in for Procurios.Public.JSON: objects decode to Hashtable, arrays to ArrayList, numbers
// to double; JsonDecode gives null for text that is not JSON. Uses the MiniJSON stand-in's reader.
using System.Collections;

namespace Procurios.Public
{
	public static class JSON
	{
		public static object JsonDecode(string json) { return global::MiniJSON.JsonText.Read(json, () => new Hashtable(), () => new ArrayList(), true); }
		public static string JsonEncode(object json) { return global::MiniJSON.JsonText.Write(json); }
	}
}
