/*
 * Parses a Graph API response with System.Text.Json into plain objects: JSON objects become
 * Dictionary<string, object>, arrays become List<object>, and numbers become long or double. The
 * profile and email readers copy only string fields. The scores and request readers return the
 * "data" array. Malformed, null or non-object input gives empty results instead of an exception.
 */
using System.Collections.Generic;
using System.Text.Json;

// Reads the Graph API answers (JSON) into the dictionaries and lists that DHFacebook walks.
public static class DataUtil
{
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		Dictionary<string, object> me = read(response);
		object value;
		// Only these three keys are copied, and only when their value is a JSON string; a numeric
		// id is skipped.
		foreach (string key in new[] { "id", "first_name", "name" })
			if (me.TryGetValue(key, out value) && value is string)
				profile[key] = (string)value;
		return profile;
	}

	public static Dictionary<string, string> DeserializeJSONEmail(string response)
	{
		Dictionary<string, string> email = new Dictionary<string, string>();
		object value;
		if (read(response).TryGetValue("email", out value) && value is string)
			email["email"] = (string)value;
		return email;
	}

	// "/app/scores": { data: [ { score, user: { id, name } } ] }
	public static List<object> DeserializeScores(string response)
	{
		return data(response);
	}

	// "me/apprequests": { data: [ { id, data, from: { id }, to: { id } } ] }
	public static List<object> DeserializeAppRequest(string response)
	{
		return data(response);
	}

	static List<object> data(string response)
	{
		object list;
		// A missing "data" key, or one that is not an array, gives an empty list.
		if (read(response).TryGetValue("data", out list) && list is List<object>)
			return (List<object>)list;
		return new List<object>();
	}

	static Dictionary<string, object> read(string response)
	{
		try
		{
			// Null becomes an empty string, which fails to parse and falls into the catch. A root
			// that is an array or a scalar also gives an empty dictionary.
			using (JsonDocument doc = JsonDocument.Parse(response ?? string.Empty))
				return convert(doc.RootElement) as Dictionary<string, object> ?? new Dictionary<string, object>();
		}
		catch (JsonException)
		{
			return new Dictionary<string, object>();
		}
	}

	static object convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Dictionary<string, object> obj = new Dictionary<string, object>();
			foreach (JsonProperty p in e.EnumerateObject())
				obj[p.Name] = convert(p.Value);
			return obj;
		case JsonValueKind.Array:
			List<object> list = new List<object>();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(convert(item));
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			long l;
			// Integers that fit in 64 bits come back as long; others, such as 1.5 or 1e30, come
			// back as double.
			return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			// JSON null becomes a C# null.
			return null;
		}
	}
}
