// Stand-in for Boomlagoon JSON (namespace Boomlagoon.JSON): a plain stand-in that hands the parsing on to
// System.Text.Json. Parse gives null for text that is not a JSON object.
using System.Text.Json;
using UnityEngine;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly JsonElement root;

		JSONObject(JsonElement root) { this.root = root; }

		public static JSONObject Parse(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json ?? ""))
				{
					if (doc.RootElement.ValueKind == JsonValueKind.Object) return new JSONObject(doc.RootElement.Clone());
				}
			}
			catch (JsonException e)
			{
				Debug.LogError("JSONObject.Parse: " + e.Message);
				return null;
			}
			Debug.LogError("JSONObject.Parse: not a JSON object");
			return null;
		}

		public bool ContainsKey(string key) => root.TryGetProperty(key, out _);

		// A missing key or a value that is not a number gives NaN.
		public double GetNumber(string key)
		{
			if (root.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number) return v.GetDouble();
			Debug.LogError("JSONObject.GetNumber: no number under " + key);
			return double.NaN;
		}
	}
}
