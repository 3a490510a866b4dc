/*
 * Maps purchase id strings to integer ranks in ordennumericopago. The other members are public
 * hooks and Unity callbacks with empty bodies, so calling any of them changes no state.
 */
using UnityEngine;

public class GalmeriaLauncher : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	/// <summary>
	/// Each case pairs two ids that resolve to the same rank, and several different packs share one
	/// rank, such as 6. Any id not listed falls through to 0, below every listed value. For
	/// example, the two ids in the first case both return 3.
	/// </summary>
	private int ordennumericopago(string idpago)
	{		
		int iap=0;
		switch(idpago)
		{
		case "com.peltara.zhunter.starterpack01":
		case "test.deadhunter.packs.pack01": // PACK0
			iap=3;
			break;
		case "com.peltara.zhunter.doublepack01":
		case "test.deadhunter.packs.pack02":// PACK1
			iap=6;
			break;
		case "com.peltara.zhunter.extremepack01":
		case "test.deadhunter.packs.pack03": // PACK2
			iap=9;
			break;
			
		case "com.peltara.zhunter.survivalpack":
		case "test.deadhunter.packs.pack05":// PACK3
			iap=1;
			break;
		case "com.peltara.zhunter.powerpack":
		case "test.deadhunter.packs.pack06":// PACK4
			iap=2;
			break;
			
			
		case "com.peltara.zhunter.goldpack01":
		case "test.deadhunter.gold.pack01"://GOLD0
			iap=5;
			break;
		case "com.peltara.zhunter.goldpack02":
		case "test.deadhunter.gold.pack02":// GOLD1
			iap=6;
			break;
		case "com.peltara.zhunter.goldpack03":
		case "test.deadhunter.gold.pack03":// GOLD2
			iap=7;
			break;
		case "com.peltara.zhunter.goldpack04":
		case "test.deadhunter.gold.pack04":// GOLD3
			iap=8;
			break;
		case "com.peltara.zhunter.goldpack05":
		case "test.deadhunter.gold.pack05":// GOLD4
			iap=10;
			break;
			
		case "com.peltara.zhunter.coinspack01":
		case "test.deadhunter.coins.pack01": // MONEY0
			iap=4;
			break;
		case "com.peltara.zhunter.coinspack02":
		case "test.deadhunter.coins.pack02":// MONEY1
			iap=6;
			break;
		case "com.peltara.zhunter.coinspack03":
		case "test.deadhunter.coins.pack03": // money2
			iap=7;
			break;
		case "com.peltara.zhunter.coinspack04":
		case "test.deadhunter.coins.pack04": // money3
			iap=8;
			break;
		case "com.peltara.zhunter.editorpack":
		case "test.deadhunter.packs.pack04": // pack6
			iap=6;
			break;
			
		}
		return iap;
	}
	
	public void iDMayorPagoIAP(string idpago,string iaptag)
	{
	}


	public void checkWeapons()
	{
	}

	public void galmeria_purchaseweapon(int idweapon)
	{
	}

	public void lastmissionplayed(string mission,string type,string map,string lastmap_unlocked)
	{
	}


	public void galmeria_facebook(string id,string namefb)
	{
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
}
