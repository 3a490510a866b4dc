// Name of the downloaded bundle that may carry a newer weapon table (the "armamento" asset).
public static class ServerWeaponsLoader
{
	public const string BUNDLE_NAME = "weapons.unity3d";
}
