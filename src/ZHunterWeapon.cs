/*
 * Holds one weapon as plain public fields: stat values, prices, display text and four upgrade
 * lists, one per stat, each entry a WeaponUpgrade level. The class has no methods.
 */
using UnityEngine;
using System.Collections.Generic;

// One row of the weapon table as an object (WeaponsManager.BuildWeaponData).
public class ZHunterWeapon {
	public int ID;
	public string WeaponName;
	public string PrefabName;
	public Vector3 StabilityAmplitude;
	public Vector3 StabiltityAmplitudeMax;
	public float Pulse;
	public float ZoomMax;
	public float ZoomMin;
	public int CurrentMaxBullets;
	public int MaxBullets;
	public float FireRateTime;
	public float ReloadTime;
	public float ShootForce;
	public float Damage;
	public float MaxDamage;
	public float InfraredTimeMin;
	public float InfraredTimeMax;
	public bool HasPeepHole;
	public string ZoomText;
	/// <summary>
	/// The class sets no defaults, so these lists stay null until whatever builds the weapon
	/// assigns them.
	/// </summary>
	public List<WeaponUpgrade> PowerUpgrades;
	public List<WeaponUpgrade> StabilityUpgrades;
	public List<WeaponUpgrade> ZoomUpgrades;
	public List<WeaponUpgrade> CapacityUpgrades;
	public int Price;
	public string Description;
	public float MuzzleOffset;
	public bool IsAutomatic;
	public int ReloadType;
	public int Order;
	public int MoneyOrGold; // 0 dinero, 1 oro, 2 dolares
	public string Region;
	public float CriticalHitRate;
}
