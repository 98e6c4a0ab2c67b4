// Stand-in for Boomlagoon JSON, which isn't served here: the members the game calls, handing on to
// System.Text.Json.
using System.Text.Json;

namespace Boomlagoon.JSON
{
	/// <summary>
	/// A parsed JSON object.
	/// </summary>
	public class JSONObject
	{
		private readonly JsonElement _Root;

		private JSONObject(JsonElement root)
		{
			_Root = root;
		}

		public static JSONObject Parse(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return new JSONObject(document.RootElement.Clone());
			}
		}

		/// <summary>
		/// The string under that key, or null where there is none.
		/// </summary>
		public string GetString(string key)
		{
			JsonElement value;
			return _Root.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
		}
	}
}
