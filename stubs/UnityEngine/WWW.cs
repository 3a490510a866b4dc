// Plain stand-in for the Unity engine's WWW (real HTTP through HttpClient, file:// read from disk) and AssetBundle (a zip of text assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task task;
		byte[] data = new byte[0];
		string err;

		public WWW(string url)
		{
			task = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { data = File.ReadAllBytes(new Uri(url).LocalPath); return; }
					using var r = await http.GetAsync(url);
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { err = e.GetBaseException().Message; }
			});
		}
		/// <summary>
		/// The version is ignored and nothing is cached: every call starts a new download, unlike
		/// Unity, which keeps bundles in a cache keyed by URL and version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

		/// <summary>
		/// Reading isDone blocks until the request has ended and then always gives true, unlike
		/// Unity, where it returns false at once while the request runs. progress, error, bytes,
		/// text and assetBundle all read it, so they block the same way.
		/// </summary>
		public bool isDone { get { task.Wait(); return true; } }
		public float progress => isDone ? 1f : 0f;
		public string error => isDone ? err : null;
		public byte[] bytes => isDone ? data : null;
		public string text => isDone ? new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF') : "";
		public AssetBundle assetBundle => isDone && err == null ? AssetBundle.CreateFromMemoryImmediate(data) : null;
		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			try
			{
				var b = new AssetBundle();
				using (var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
					foreach (var e in zip.Entries.Where(e => e.Name != ""))
					{
						using var s = new MemoryStream();
						using (var es = e.Open()) es.CopyTo(s);
						b.files[e.FullName] = s.ToArray();
					}
				return b;
			}
			catch (InvalidDataException) { Debug.LogError("AssetBundle: the data is not a zip of assets"); return null; }
		}

		public Object Load(string name) => Load(name, typeof(Object));
		public Object Load(string name, Type type)
		{
			if (loaded.TryGetValue((name, type), out var hit) && hit) return hit;
			var key = files.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase))
				?? files.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase));
			bool prefab = key != null && key.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase);
			Object o;
			if (key != null && !prefab && type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(name, files[key]);
			else if (type == typeof(TextAsset)) o = null;
			else o = Resources.Blank(name, type, prefab ? new UTF8Encoding(false).GetString(files[key]).Split('\n') : null);
			return loaded[(name, type)] = o;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var o in loaded.Values) if (o) Engine.DestroyNow(o);
			destroyed = true;
		}
	}
}
