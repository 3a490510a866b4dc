// One upgrade level of a weapon stat: its coin cost, its time in seconds and its gold price to finish now.
public class WeaponUpgrade {
	public int UpgradeValue;
	public int UpgradeTime;
	public int UpgradeGold;
}
