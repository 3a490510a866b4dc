// A one-time weapon offer as the shop reads it (ZHunterOffer).
public interface IOffer
{
	int WeaponID { get; set; }
	int WeaponUpgradeLevel { get; set; }
	bool CustomCoin { get; set; }
	int CustomCoinPrice { get; set; }
	int MoneyOrGold { get; set; }
	int PercentageOffered { get; set; }
}
