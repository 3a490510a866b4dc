// Stands in for the Facebook SDK for Unity (6.x API: FB, FBResult, and the delegates and HttpMethod of namespace Facebook).
// Plain stand-in: nothing reaches Facebook. A local player signs in, and the few Graph calls that the game makes (/me,
// scores, app requests and their deletion) work on a small in-memory store of this process: the local player, the score
// it posted and the app requests made here. Answers are Graph-shaped JSON and arrive on the next frame, as the SDK's do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public enum HttpMethod { GET, POST, DELETE }
}

public class FBResult
{
	internal FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	// The stand-in's local player.
	const string playerId = "1000000000000001", playerName = "Local Player", playerFirstName = "Local", playerEmail = "player@localhost";
	static int? postedScore;
	static readonly List<Dictionary<string, object>> requests = new List<Dictionary<string, object>>();
	static int lastRequest = 1000;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = "";
	public static string AccessToken { get; private set; } = "";

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		Debug.Log("[FB] Init (stand-in)");
		if (onInitComplete != null)
			ServiceQueue.Post(() => onInitComplete());
	}

	public static void Login(string scope, FacebookDelegate callback = null)
	{
		Debug.Log("[FB] Login: " + scope);
		IsLoggedIn = true;
		UserId = playerId;
		AccessToken = "stand-in-token";
		answer(callback, json(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } }), null);
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = "";
		AccessToken = "";
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		string error;
		string text = graph(query, method, formData, out error);
		if (error != null)
			text = json(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", error } } } });
		answer(callback, text, error);
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (!IsLoggedIn)
		{
			answer(callback, null, "not logged in");
			return;
		}
		// Without recipients the SDK shows a friend picker; the stand-in has no friends to pick, so the dialog is cancelled.
		if (to == null || to.Length == 0)
		{
			answer(callback, json(new Dictionary<string, object> { { "cancelled", true } }), null);
			return;
		}
		string request = (++lastRequest).ToString();
		foreach (string recipient in to)
			requests.Add(new Dictionary<string, object>
			{
				{ "id", request + "_" + recipient }, { "data", data }, { "message", message },
				{ "from", user(UserId) }, { "to", user(recipient) },
			});
		answer(callback, json(new Dictionary<string, object> { { "request", request }, { "to", to } }), null);
	}

	static void answer(FacebookDelegate callback, string text, string error)
	{
		if (callback != null)
			ServiceQueue.Post(() => callback(new FBResult(text, error)));
	}

	static string graph(string query, HttpMethod method, Dictionary<string, string> form, out string error)
	{
		error = null;
		if (!IsLoggedIn)
		{
			error = "not logged in";
			return null;
		}
		string path = query.Trim().TrimStart('/'), args = "";
		int q = path.IndexOf('?');
		if (q >= 0)
		{
			args = path.Substring(q + 1);
			path = path.Substring(0, q);
		}
		path = path.TrimEnd('/');
		if (method == HttpMethod.GET && path == "me")
		{
			Dictionary<string, object> profile = new Dictionary<string, object>();
			foreach (string field in (argument(args, "fields") ?? "id,name").Split(','))
			{
				string value = field == "id" ? playerId : field == "name" ? playerName : field == "first_name" ? playerFirstName
					: field == "email" ? playerEmail : null;
				if (value != null)
					profile[field] = value;
			}
			return json(profile);
		}
		if (method == HttpMethod.GET && (path == "app/scores" || path == "me/scores"))
		{
			List<object> scores = new List<object>();
			if (postedScore.HasValue)
				scores.Add(new Dictionary<string, object> { { "score", postedScore.Value }, { "user", user(playerId) } });
			return json(new Dictionary<string, object> { { "data", scores } });
		}
		if (method == HttpMethod.POST && path == "me/scores")
		{
			string value;
			int score;
			if (form != null && form.TryGetValue("score", out value) && int.TryParse(value, out score))
			{
				postedScore = score;
				return json(new Dictionary<string, object> { { "success", true } });
			}
			error = "a score is required";
			return null;
		}
		if (method == HttpMethod.GET && path == "me/apprequests")
		{
			List<object> mine = requests.Where(r => (string)((Dictionary<string, object>)r["to"])["id"] == UserId).ToList<object>();
			return json(new Dictionary<string, object> { { "data", mine } });
		}
		if (method == HttpMethod.DELETE && path.Length > 0 && path.IndexOf('/') < 0)
		{
			if (requests.RemoveAll(r => (string)r["id"] == path) > 0)
				return json(new Dictionary<string, object> { { "success", true } });
			error = "unknown object: " + path;
			return null;
		}
		error = "unsupported in stand-in: " + method + " " + query;
		return null;
	}

	static string argument(string args, string name)
	{
		foreach (string pair in args.Split('&'))
			if (pair.StartsWith(name + "="))
				return Uri.UnescapeDataString(pair.Substring(name.Length + 1));
		return null;
	}

	static Dictionary<string, object> user(string id)
	{
		return new Dictionary<string, object> { { "id", id }, { "name", id == playerId ? playerName : id } };
	}

	static string json(object value)
	{
		return JsonSerializer.Serialize(value);
	}
}
