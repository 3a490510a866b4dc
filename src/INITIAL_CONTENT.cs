using UnityEngine;

/**
 * Class to be used before state machine, scene transition, fade, saved status load 
 * 
 * CONTAINS GENERAL INFORMATION ABOUT GAME STATUS
 */
public class INITIAL_CONTENT 
{
    // IN ORDER TO AVOID DWNL MORE THAN ONCE
	public static int N_ARM = 1;
    public static int N_REV = 1;
    public static int N_PACK = 1;
	public static int N_IAP = 1;

    public static int N_FLURRY = 1;

    /// <summary>
    /// Indicates the reward system used to give rewards
    /// 
    /// 1 -> Nuevo Rewards
    /// 2 -> New Rewards
    /// </summary>
    public static int REWARD_SYSTEM = 1;
    /// <summary>
    /// Indicates which reward system has been used
    /// </summary>
    public static int REWARD_SYSTEM_USED = 0;
    /// <summary>
    /// The order matches the numbering in REWARD_SYSTEM's summary.
    /// </summary>
    public static string[] REWARD_SYSTEMS= new string[] {"nuevoRewards", "newnewRewards"};

	public static int N_ARMAS = 1;
	public static int GIFT_M16 = 1;
	/// <summary>
	/// Starting balances for a new save.
	/// </summary>
	public static int MONEY = 150;
	public static int GOLD = 10;
	public static float RANK = 1.001f;
	
	public static int SELECTED_WEAPON_ID = 0;
    public static int PRIMARY_WEAPON_ID = 0;
    public static int SECONDARY_WEAPON_ID = 1;
	/// <summary>
	/// Weapons 0 and 1 start unlocked to match the default primary and secondary weapon ids.
	/// </summary>
	public static int WEAPON_0_UNLOCKED = 1; // las pistolas están desbloqueadas
	public static int WEAPON_1_UNLOCKED = 1;
	public static int TUTORIAL_STATUS = 0;
	public static int IMPROVE_TUTORIAL = 1;
	public static int STATUS_WEAPON_0_ZOOM = 2;
	public static int LAST_SCROLL_ZOOM = 0;
	public static int LAST_SCROLLZOOM = 0;
	public static int ACTUAL_HEARTS = 10;
	public static int LASTDAY_REWARD = 0;

	public static bool EXPLORER_AVAILABLE = false;
}
