/*
 * Shows ads shortly after the menu starts. The banner appears after 0.5 seconds, then the
 * interstitial 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;

public class MenuAdsCaller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (AdsCaller ());
	}
	
	// Update is called once per frame
	void Update () {

	}
  
    void OnEnable()
	{       

	}
	IEnumerator AdsCaller(){
		yield return new WaitForSeconds (0.5f);

	
		AdsManager.ShowBanner ();
			yield return new WaitForSeconds (.1f);
		AdsManager.ShowAdmobInterstitial();
				yield return new WaitForSeconds(0.2f);
	}

}
