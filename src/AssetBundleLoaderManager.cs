using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

// Downloaded asset bundles by their address: kept in memory and in a cache folder, so that a bundle fetched in
// one session is served in the next ones until it is unloaded.
public static class AssetBundleLoaderManager
{
	static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	static string cachePath(string url)
	{
		string file = string.Empty;
		foreach (char c in url)
		{
			file += char.IsLetterOrDigit(c) ? c : '_';
		}
		return Path.Combine(Path.Combine(Application.persistentDataPath, "bundles"), file);
	}

	// Yields the download, then AssetBundleLoadState.DONE or ERROR as its last value.
	public static IEnumerator downloadAssetBundle(string url, int version)
	{
		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		yield return www;
		AssetBundle bundle = string.IsNullOrEmpty(www.error) ? www.assetBundle : null;
		if (bundle == null)
		{
			Debug.LogError("AssetBundleLoaderManager: cannot load " + url + " " + www.error);
			yield return AssetBundleLoadState.ERROR;
			yield break;
		}
		Unload(url, false);
		bundles[url] = bundle;
		Directory.CreateDirectory(Path.GetDirectoryName(cachePath(url)));
		File.WriteAllBytes(cachePath(url), www.bytes);
		yield return AssetBundleLoadState.DONE;
	}

	public static AssetBundle getAssetBundle(string url)
	{
		AssetBundle bundle;
		if (bundles.TryGetValue(url, out bundle) && bundle)
		{
			return bundle;
		}
		string path = cachePath(url);
		if (!File.Exists(path))
		{
			return null;
		}
		bundle = AssetBundle.CreateFromMemoryImmediate(File.ReadAllBytes(path));
		if (bundle)
		{
			bundles[url] = bundle;
		}
		return bundle;
	}

	// Drops the bundle from memory and from the cache folder.
	public static void Unload(string url, bool unloadAllLoadedObjects)
	{
		AssetBundle bundle;
		if (bundles.TryGetValue(url, out bundle) && bundle)
		{
			bundle.Unload(unloadAllLoadedObjects);
		}
		bundles.Remove(url);
		if (File.Exists(cachePath(url)))
		{
			File.Delete(cachePath(url));
		}
	}
}
