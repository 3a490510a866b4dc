// Stands in for the Facebook SDK for Unity (6.x API: FB, FBResult, and the delegates and HttpMethod of namespace Facebook).
// Plain stand-in: nothing reaches Facebook. A local player signs in, and the few Graph calls that the game makes (/me,
// scores, app requests and their deletion) work on a small store: the players, the scores they posted and the app
// requests between them. It is kept in memory, or, with the setting GAME_FACEBOOK_STORE (a file path), in that file, which
// Player runs with other data folders share: each run signs in as GAME_FACEBOOK_USER (a name; default "Local Player"),
// and the other players of the file are its friends. Answers are Graph-shaped JSON and arrive on the next frame, as the
// SDK's do.
using System;
using System.Collections.Generic;
using System.IO;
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
	class Account { public string id { get; set; } public string name { get; set; } public int? score { get; set; } }
	class Request { public string id { get; set; } public string data { get; set; } public string message { get; set; } public string from { get; set; } public string to { get; set; } }
	class Store { public List<Account> users { get; set; } = new List<Account>(); public List<Request> requests { get; set; } = new List<Request>(); public int lastRequest { get; set; } = 1000; }

	static Store memory = new Store();

	static string storePath => Environment.GetEnvironmentVariable("GAME_FACEBOOK_STORE");
	static string playerName => Environment.GetEnvironmentVariable("GAME_FACEBOOK_USER") is string name && name.Length > 0 ? name : "Local Player";

	static Store load()
	{
		if (string.IsNullOrEmpty(storePath))
			return memory;
		return File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath)) : new Store();
	}

	static void save(Store store)
	{
		if (!string.IsNullOrEmpty(storePath))
			File.WriteAllText(storePath, JsonSerializer.Serialize(store));
	}

	// The local player's account, made on its first sign-in.
	static Account me(Store store)
	{
		Account account = store.users.Find(u => u.name == playerName);
		if (account == null)
		{
			account = new Account { id = (1000000000000001L + store.users.Count).ToString(), name = playerName };
			store.users.Add(account);
			save(store);
		}
		return account;
	}

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = "";
	public static string AccessToken { get; private set; } = "";

	/// <summary>
	/// onHideUnity and authResponse are ignored here, while the SDK calls onHideUnity when its
	/// dialogs hide or show the game.
	/// </summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		Debug.Log("[FB] Init (stand-in)");
		if (onInitComplete != null)
			ServiceQueue.Post(() => onInitComplete());
	}

	/// <summary>
	/// Signs in at once with no login dialog and ignores the scope, unlike the SDK, which asks the
	/// user; the access token is a fixed string, not one Facebook issues.
	/// </summary>
	public static void Login(string scope, FacebookDelegate callback = null)
	{
		Debug.Log("[FB] Login: " + scope);
		IsLoggedIn = true;
		UserId = me(load()).id;
		AccessToken = "stand-in-token";
		answer(callback, json(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } }), null);
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = "";
		AccessToken = "";
	}

	/// <summary>
	/// Only the few paths that graph handles are answered, from the local store. The SDK sends
	/// every query to the Graph API.
	/// </summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		string error;
		string text = graph(query, method, formData, out error);
		if (error != null)
			text = json(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", error } } } });
		answer(callback, text, error);
	}

	/// <summary>
	/// filters, excludeIds, maxRecipients and title are ignored here, while the SDK uses them in
	/// its request dialog.
	/// </summary>
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (!IsLoggedIn)
		{
			answer(callback, null, "not logged in");
			return;
		}
		// Without recipients the SDK shows a friend picker; the stand-in has no picker, so the dialog is cancelled.
		if (to == null || to.Length == 0)
		{
			answer(callback, json(new Dictionary<string, object> { { "cancelled", true } }), null);
			return;
		}
		Store store = load();
		string request = (++store.lastRequest).ToString();
		foreach (string recipient in to)
			store.requests.Add(new Request { id = request + "_" + recipient, data = data, message = message, from = UserId, to = recipient });
		save(store);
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
		Store store = load();
		Account player = me(store);
		if (method == HttpMethod.GET && path == "me")
		{
			Dictionary<string, object> profile = new Dictionary<string, object>();
			string first = player.name.Split(' ')[0];
			foreach (string field in (argument(args, "fields") ?? "id,name").Split(','))
			{
				// The email is built from the first name, not the account's real address as the
				// Graph API returns it.
				string value = field == "id" ? player.id : field == "name" ? player.name : field == "first_name" ? first
					: field == "email" ? first.ToLowerInvariant() + "@localhost" : null;
				if (value != null)
					profile[field] = value;
			}
			return json(profile);
		}
		if (method == HttpMethod.GET && (path == "app/scores" || path == "me/scores"))
		{
			List<object> scores = new List<object>();
			foreach (Account account in store.users.Where(u => u.score.HasValue && (path == "app/scores" || u == player)).OrderByDescending(u => u.score))
				scores.Add(new Dictionary<string, object> { { "score", account.score.Value }, { "user", user(store, account.id) } });
			return json(new Dictionary<string, object> { { "data", scores } });
		}
		if (method == HttpMethod.POST && path == "me/scores")
		{
			string value;
			int score;
			if (form != null && form.TryGetValue("score", out value) && int.TryParse(value, out score))
			{
				player.score = score;
				save(store);
				return json(new Dictionary<string, object> { { "success", true } });
			}
			error = "a score is required";
			return null;
		}
		if (method == HttpMethod.GET && path == "me/apprequests")
		{
			List<object> mine = store.requests.Where(r => r.to == player.id).Select(r => (object)new Dictionary<string, object>
				{ { "id", r.id }, { "data", r.data }, { "message", r.message }, { "from", user(store, r.from) }, { "to", user(store, r.to) } }).ToList();
			return json(new Dictionary<string, object> { { "data", mine } });
		}
		if (method == HttpMethod.DELETE && path.Length > 0 && path.IndexOf('/') < 0)
		{
			if (store.requests.RemoveAll(r => r.id == path) > 0)
			{
				save(store);
				return json(new Dictionary<string, object> { { "success", true } });
			}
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

	static Dictionary<string, object> user(Store store, string id)
	{
		return new Dictionary<string, object> { { "id", id }, { "name", store.users.Find(u => u.id == id)?.name ?? id } };
	}

	static string json(object value)
	{
		return JsonSerializer.Serialize(value);
	}
}
