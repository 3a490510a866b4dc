using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

// The one-time weapon offers (table "OneTimeOffers", the same layout that LoadOneTimeOffer reads: label;value
// pairs, values at 1..27) as ZHunterOffer objects, and the one to show.
public static class OffersManager
{
	static List<ZHunterOffer> offers = new List<ZHunterOffer>();

	public static bool OffersLoaded;
	static int offerToShow = -1;

	// Index of the offer to show in the list, -1 for none, chosen at each read from the conditions as they hold then
	// (the last mission played, the time since install, the balances): the last one that holds, the highest priority
	// first. GetOfferToShow gives the one chosen last.
	public static int OfferToShow
	{
		get
		{
			offerToShow = -1;
			for (int i = 0; i < offers.Count; i++)
			{
				if (offers[i].CheckCondition() && (offerToShow < 0 || offers[i].Priority >= offers[offerToShow].Priority))
				{
					offerToShow = i;
				}
			}
			return offerToShow;
		}
	}

	public static int NumOffers
	{
		get { return offers.Count; }
	}

	public static IOffer GetOffer(int i)
	{
		return offers[i];
	}

	public static IOffer GetOfferToShow()
	{
		if (offerToShow < 0 || offerToShow >= offers.Count)
		{
			return null;
		}
		return offers[offerToShow];
	}

	public static void Load_Offers()
	{
		Debug.Log("LOAD One Time Offers");
		TextAsset data = null;
		AssetBundle assets = AssetBundleLoaderManager.getAssetBundle(ServerOffersLoader.BUNDLE_NAME);
		if (assets)
		{
			TextAsset data_temp = assets.Load("OneTimeOffers", typeof(TextAsset)) as TextAsset;
			if (data_temp && data_temp.text.Split(';')[0] == "offerID")
			{
				data = data_temp;
			}
		}
		try
		{
			offers = parseOffers(data ?? (TextAsset)Resources.Load("OneTimeOffers", typeof(TextAsset)));
		}
		catch (ParsingOfferException)
		{
			Debug.LogError("Error while parsing offers. Rolling back to built in version");
			offers = parseOffers((TextAsset)Resources.Load("OneTimeOffers", typeof(TextAsset)));
		}
		OffersLoaded = true;
		Debug.Log("Offer to show: " + OfferToShow);
	}

	static List<ZHunterOffer> parseOffers(TextAsset data)
	{
		List<ZHunterOffer> list = new List<ZHunterOffer>();
		try
		{
			using (StringReader sr = new StringReader(data.text))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					if (line.Trim().Length == 0)
					{
						continue;
					}
					string[] f = line.Split(';');
					ZHunterOffer offer = new ZHunterOffer();
					offer.ID = int.Parse(f[1]);
					offer.OfferDone = PlayerPrefs.GetInt("offer" + offer.ID, 0) == 1;
					offer.Title = f[3];
					offer.WeaponID = int.Parse(f[5]);
					offer.WeaponUpgradeLevel = int.Parse(f[7]);
					offer.CustomCoin = int.Parse(f[9]) == 1;
					offer.CustomCoinPrice = int.Parse(f[11]);
					offer.MoneyOrGold = int.Parse(f[13]);
					offer.PercentageOffered = int.Parse(f[15]);
					int seconds = int.Parse(f[17]);
					string mission = f[19];
					int goldmin = int.Parse(f[21]), goldmax = int.Parse(f[23]);
					int moneymin = int.Parse(f[25]), moneymax = int.Parse(f[27]);
					// A mission offer waits for that mission; otherwise for the time since install.
					if (mission != "0")
					{
						offer.MissionCond = m => m == mission;
					}
					else
					{
						offer.TimeCond = t => seconds > 0 && t > seconds;
					}
					if (goldmin > 0 && goldmax > 0)
					{
						offer.GoldCond = g => g > goldmin && g <= goldmax;
					}
					else if (moneymin > 0 && moneymax > 0)
					{
						offer.MoneyCond = m => m > moneymin && m <= moneymax;
					}
					list.Add(offer);
				}
			}
		}
		catch (Exception)
		{
			throw new ParsingOfferException("Error while parsing offers");
		}
		return list;
	}

	// Clears the saved "offer done" marks so that every offer can be shown again.
	public static void ResetOffers()
	{
		foreach (ZHunterOffer offer in offers)
		{
			PlayerPrefs.DeleteKey("offer" + offer.ID);
			offer.OfferDone = false;
		}
	}
}
