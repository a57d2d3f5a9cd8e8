/*
 * Sets up AdColony and AdMob interstitials and shows whichever is ready, trying AdColony first.
 * setUpAll runs from Start when setUpOnStart is set, or can be called by hand. It copies the
 * Android ID fields into working fields, configures AdColony, then creates and starts loading an
 * AdMob interstitial. The availability checks rely on that setup having run.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManage : MonoBehaviour {
	string admobID;

	string adcolony_appid; 
	string adcolony_zoneid ;

	InterstitialAd admob_Interestial;

	public string iOS_Admob=string.Empty;
	public string iOS_AdcolonyAppID=string.Empty;
	public string iOS_AdcolonyZoneID=string.Empty;
	
	public string Android_Admob="ADMOB_INTERSTITIAL_UNIT_ID";
	public string Android_AdcolonyAppID="ADCOLONY_APP_ID";
	public string Android_AdcolonyZoneID="ADCOLONY_ZONE_ID";

	public bool setUpOnStart=true;
	void Start () {
		if(setUpOnStart){
			setUpAll();
		}
	}

	public void setUpAll(){
		setUpAdcolony ();
		setUpAdmob ();
	}

	void setUpAdmob(){
		admobID = Android_Admob;
		admob_Interestial = new InterstitialAd (admobID);
		AdRequest theRequest = new AdRequest.Builder ().AddTestDevice ("SIMULATOR").Build ();
		admob_Interestial.LoadAd (theRequest);
	}

	public bool avaiAdmob(bool andShowIfCan){
		bool ready=false;

		if(admob_Interestial.IsLoaded())
		{
			ready=true;
			if(andShowIfCan){
				admob_Interestial.Show();

			}
		}
		return ready;
	}

	void setUpAdcolony(){
		adcolony_appid = Android_AdcolonyAppID;
		adcolony_zoneid = Android_AdcolonyZoneID;
		
		
		// AdColony is configured with this single zone ID, and both the availability check and the
		// show call use the same stored zone ID.
		AdColony.Configure("1.1", adcolony_appid, new string[] { adcolony_zoneid });
	}

	public bool avaiAdcolony(bool andShowIfCan){
		bool ready=false;
		if(AdColony.IsVideoAvailable(adcolony_zoneid))
		{
			ready=true;
			if(andShowIfCan){
				AdColony.ShowVideoAd(adcolony_zoneid);	
		}
		}
		return ready;
	}


	/// <summary>
	/// AdMob is checked and shown only when no AdColony video is available, so at most one ad shows
	/// per call.
	/// </summary>
	public void callToShowByOrder(){
		bool ready = avaiAdcolony (true);
		if (!ready) {
						avaiAdmob (true);
				}
	}


}
