/*
 * Shows the two assigned social network objects at start and hides the third one.
 */
using UnityEngine;

public class SocialNetworksBanner : MonoBehaviour {

	public GameObject gplus;
	public GameObject gpg;
	public GameObject gamecenter_icon;

	// Use this for initialization
	void Start () {
		gamecenter_icon.SetActive(false);
		gplus.SetActive(true);
		gpg.SetActive (true);
	}
}
