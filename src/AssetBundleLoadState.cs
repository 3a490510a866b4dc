// Last value yielded by AssetBundleLoaderManager.downloadAssetBundle.
public enum AssetBundleLoadState
{
	DONE,
	ERROR
}
