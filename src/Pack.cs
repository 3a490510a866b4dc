/*
 * Holds one pack's fields as IAPManager parses them from a semicolon-separated line. Pred is the
 * predicate IAPManager assigns and later calls to decide whether the pack may be shown.
 */
using System;

public partial class Pack
{
	public string Name { get; set; }
	
	public string IDProduct { get; set; }
	
	public int Prize { get; set; }
	
	public int Percentage { get; set; }
	
	public int PType { get; set; }
	
	public int Icon { get; set; }
	
	public bool Deal { get; set; }
	
	public int Start { get; set; }
	
	public int End { get; set; }
	
	public bool Bundle { get; set; }
	
	public string SKPrefabName { get; set; }

	public string UIPanelPrefab { get; set; }
	
	public int Region { get; set; }
	
	public int WeaponId { get; set; }
    
    public int Weapon2Id { get; set; }
	
	public Predicate<Pack> Pred { get; set; }
}
