// The values of the type column of the pack list (IAP_GENERA); the store switches on them.
public partial class Pack
{
	public static class PackType
	{
		public const int Gold = 1;
		public const int Coin = 2;
		public const int StarterPack = 3;
		public const int DoublePack = 4;
		public const int ExtremePack = 5;
		public const int SurvivorPack = 6;
		public const int DailyPack = 7;
		public const int WeaponPack = 10;
		public const int RegionPack = 12;
		public const int OfferPack = 20;
	}
}
