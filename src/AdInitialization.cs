/*
 * Runs a timed splash scene: Awake resets time scale, schedules the next scene in six seconds and,
 * unless the ADSUNLOCK pref is nonzero, starts several ad networks; Update then polls each frame
 * and shows one AdMob interstitial, recorded in the static SplAdmob flag.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;
using StartApp;
public class AdInitialization : MonoBehaviour {

	public static bool SplAdmob=false;
					// Use this for initialization
	void Awake()

	{
		Time.timeScale=1;
		// Static, so it persists across scene loads; resetting it lets the interstitial show again
		// on a later visit.
		SplAdmob=false;
		Invoke("ShowNextLevel",6);
		// A missing key reads as 0, so ads run by default.
		if(PlayerPrefs.GetInt("ADSUNLOCK")==0){
		admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID",
		                                 "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		admob.Admob.Instance().loadInterstitial();
		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(525, 260), admob.AdPosition.TOP_CENTER, 0, "YOUR_ADMOB_NATIVE_UNIT_ID", "Native2");

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.Fetch ();
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
		}
		admob.Admob.Instance().removeNativeBanner("Native3");
	}
	
	// Update is called once per frame
	void Update()

	{
		if(SplAdmob==false){
			if (admob.Admob.Instance ().isInterstitialReady ()) {
				admob.Admob.Instance ().showInterstitial ();
				SplAdmob = true;
			} else {
				admob.Admob.Instance ().loadInterstitial ();
			}
		}
	}
	void ShowNextLevel()
	{
		Application.LoadLevel(Application.loadedLevel+1);
	}
	void ShowInterstitial()

	{

		if (admob.Admob.Instance().isInterstitialReady()) {
			
			admob.Admob.Instance().showInterstitial();
			admob.Admob.Instance().loadInterstitial();
			SplAdmob=true;
		}
	}
}
