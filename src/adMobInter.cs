/*
 * Keeps one AdMob interstitial, which Start creates and begins loading with the Android unit ID.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class adMobInter : MonoBehaviour {

	private InterstitialAd interstitial;

	string theID;
	public string AndroidAdmobID="ADMOB_INTERSTITIAL_UNIT_ID";
	public string iOSAdmobID=string.Empty;
	// Use this for initialization
	void Start () {
		theID = AndroidAdmobID;
		creatNew ();
	}

	void creatNew(){
		
		interstitial = new InterstitialAd (theID);
		AdRequest theRequest = new AdRequest.Builder ().AddTestDevice ("SIMULATOR").Build ();
		interstitial.LoadAd (theRequest);
		
	}
	/// <summary>
	/// Destroys the current interstitial and, when andCreat is true, replaces it with a new one
	/// loading under the same ID.
	/// </summary>
	void destroyAndCreatNew(bool andCreat){
		interstitial.Destroy ();
		if (andCreat) {
			creatNew();		
		}
	}

	/// <summary>
	/// Shows the ad only once it has loaded; otherwise the call does nothing.
	/// </summary>
	void showInterestial(){
		
		
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
			
		}
	}
}
