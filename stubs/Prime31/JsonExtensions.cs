// Stand-in for Prime31's JSON helpers (Prime31.JsonExtensions): the work is MiniJSON's, which
// hands it to System.Text.Json.
using System.Collections.Generic;

namespace Prime31
{
	public static class JsonExtensions
	{
		/// <summary>The JSON object the text holds; null when it holds no object.</summary>
		public static Dictionary<string, object> dictionaryFromJson(this string json)
		{
			return MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		}
	}
}
