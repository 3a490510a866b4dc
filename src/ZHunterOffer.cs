/*
 * Describes one offer and decides whether it applies now. CheckCondition reads the player's
 * mission, gold, money and time since install from saved state and stores them in the Param
 * properties. It then feeds each value to its predicate, alongside checks on the offer's weapon.
 */
using UnityEngine;
using System;

public class ParsingOfferException : Exception
{
    private string p;
    public ParsingOfferException(string p)
    {
        this.p = p;
    }
}

public class ZHunterOffer : IOffer
{
    public ZHunterOffer()
    {
        // Every condition starts as one that accepts any value, so an offer with no conditions set
        // depends only on the done and weapon checks.
        Priority = 0;
        MissionCond = DefaultCond;
        TimeCond = DefaultCond;
        MoneyCond = DefaultCond;
        GoldCond = DefaultCond;
    }

    /// <summary>
    /// Generic, so the same method converts to both Predicate&lt;string&gt; and
    /// Predicate&lt;int&gt;.
    /// </summary>
    private static bool DefaultCond<T>(T a)
    {
        return true;
    }

    public int ID { get; set; }
    public int Priority { get; set; }
    public bool OfferDone { get; set; }
    public string Title { get; set; }

    public int WeaponID { get; set; }
    public int WeaponUpgradeLevel { get; set; }

    public bool CustomCoin { get; set; }

    public int CustomCoinPrice { get; set; }
    public int MoneyOrGold { get; set; }
    public int PercentageOffered{ get; set; }

    public Predicate<string> MissionCond { get; set; }
    public string MissionCondParam { get; set; }
    public Predicate<int> TimeCond { get; set; }
    public int TimeCondParam { get; set; }
    public Predicate<int> GoldCond { get; set; }
    public int GoldCondParam { get; set; }
    public Predicate<int> MoneyCond { get; set; }
    public int MoneyCondParam { get; set; }

    public bool CheckCondition()
    {
        var hasWeapon = SaveLoadData.loadInt("weapon_" + WeaponID + "_unlocked", 0) == 1;
        if (!WeaponsManager.weapons_loaded) WeaponsManager.Load_armas();
        var weaponAvailable = WeaponsManager.IsWeaponAvailable(WeaponID);
        // Example: values 2, 1 and 3 give the key "213".
        MissionCondParam = LoadMission.last_map_played.ToString() + LoadMission.last_type_mission_played + LoadMission.last_number_mission_played;
        GoldCondParam = SaveLoadData.loadInt("gold", 0);
        MoneyCondParam = SaveLoadData.loadInt("money", 0);
        var installDate = EncryptedPlayerPrefs.GetInt("install_date");
        var now = ConvertTime.convert_seconds(DateTime.Now);
        // Seconds since install, cast to int.
        TimeCondParam = (int)(now - installDate);
        return (!OfferDone &&
               (!hasWeapon) &&
               weaponAvailable &&
               MissionCond(MissionCondParam) &&
               TimeCond(TimeCondParam) &&
               GoldCond(GoldCondParam) &&
               MoneyCond(MoneyCondParam));
    }
}
