/*
 * Chooses which offer panel the menu shows, reacting to start, pack list refreshes, purchases and
 * the starter pack UI toggling. If packs are not loaded yet, it loads them through IAPManager. It
 * then instantiates the panel of the first weapon pack that matches the current region and is not
 * the starter pack, destroys the previous panel unless that panel is the starter object, and
 * raises OnNewPack. Awake subscribes and OnDestroy unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PacksManager : MonoBehaviour
{
	private const string STARTER_PACK_NAME = "STARTER PACK";

	public delegate void NewPackAvailableDelegate();
	public event NewPackAvailableDelegate OnNewPack;
	public starterpack_counterdown StarterPackUI;
    private GameObject currentOffer = null;
	#region PUBLIC PROPERTIES
	public GameObject CurrentOffer { 
		get{
            return currentOffer; 
		} 
    }
	#endregion

    private void Awake() {
        IAPManager.OnNewPacks += OnNewPacksAvailable;
        IAPManager.OnPackPurchased += OnPackPurchased;

		if(StarterPackUI)
			StarterPackUI.OnActive += StarterPack_OnAvailable;
    }

    private void OnPackPurchased(string obj) { // idProduct
        SelectPackToShow();
    }

    private void SelectPackToShow() {
        List<Pack> packs = IAPManager.ObtainWeaponsPack();

        int region = GetCurrentRegion();

        // Normal packs
        if(packs.Count == 0) {
            // With no weapon packs left, drop the current panel, but never destroy
            // StarterPackUI.starter_obj, which this class did not instantiate.
            if(currentOffer && currentOffer != StarterPackUI.starter_obj) {
                GameObject.Destroy(currentOffer);
                currentOffer = null;
            }
        } else {
            for(int i = 0; i < packs.Count; i++) {
                if(packs[i].Region == region && packs[i].Name != STARTER_PACK_NAME) {
                    GameObject old = currentOffer;
                    currentOffer = IAPManager.InstantiatePanelPrefab(packs[i]);
                    if(old && old != StarterPackUI.starter_obj)
                        GameObject.Destroy(old);
                    break;
                }
            }
        }
        notifyNewPackAvailable();
    }

    private void OnNewPacksAvailable(int obj) {
        SelectPackToShow();
    }

    /// <summary>
    /// When the starter pack hides, a normal pack is picked only if the starter was the current
    /// offer. When it shows, it becomes the current offer.
    /// </summary>
    private void StarterPack_OnAvailable(bool active) {
        if(!active) {
            if(currentOffer == StarterPackUI.starter_obj) {
                currentOffer = null;
                SelectPackToShow();
            }
        } else {
            currentOffer = StarterPackUI.starter_obj;
            notifyNewPackAvailable();
        }
    }

    private void notifyNewPackAvailable() {
        if(OnNewPack != null)
            OnNewPack();
    }

    void Start() {
        if(!IAPManager.IAPlist_PRE_loaded)
            IAPManager.Load_IAPs();

        SelectPackToShow();
    }
	
	/// <summary>
	/// Returns the highest region from 1 to 5 whose unlock flag is 1, or 0 if none is unlocked. For
	/// example, regions 1 and 3 unlocked gives 3, and with nothing unlocked only packs left at the
	/// default Region 0 match.
	/// </summary>
	public int GetCurrentRegion() {
		int cr = 0;
		for(int i = 1; i <= 5; i++) {
			if(SaveLoadData.loadInt("region_unlocked_" + i, 0) == 1)
				cr = i;	
		}
		
		return cr;
	}

    private void OnDestroy() {
        IAPManager.OnNewPacks -= OnNewPacksAvailable;
        IAPManager.OnPackPurchased -= OnPackPurchased;

		if(StarterPackUI)
			StarterPackUI.OnActive -= StarterPack_OnAvailable;
    }
}
