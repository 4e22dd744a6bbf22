/*
 * Reacts to a joint on this object breaking during play. On the first break, if the level is not
 * finished, it flags game over, spawns two "blast" prefabs at the fire1 and fire2 markers, and
 * turns on the fail sound and retry objects. After short delays it shows an ad and the failed
 * panel. The static isEntered keeps later breaks from repeating this until Start resets it.
 */
using UnityEngine;
using Heyzap;
using StartApp;

public class ChainController : MonoBehaviour {
	
	public static bool isEntered=false;
	public GameObject lvlFailed,failSound,tryAgain;
	private GameObject fire1,fire2,clonefire1,clonefire2;
	public static int adCount;
	
	// Use this for initialization
	void Start () {
		
		
		fire1=GameObject.Find("fire1");
		fire2=GameObject.Find("fire2");
		
		isEntered = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// Unity calls this when a joint on this GameObject breaks, passing the force that broke it.
	/// </summary>
	void OnJointBreak (float breakForce)
	{
		if(!isEntered && !AppController.isFinished)
		{
			GamePlayController.GameOver = true;
			
			clonefire1 =(GameObject) Instantiate(Resources.Load("blast"));
			clonefire1.transform.position = fire1.transform.position;
			clonefire1.transform.rotation = fire1.transform.rotation;
			
			clonefire2 =(GameObject) Instantiate(Resources.Load("blast"));
			clonefire2.transform.position = fire2.transform.position;
			clonefire2.transform.rotation = fire2.transform.rotation;
			
			
			
			// The ad at 1.3 s comes before the failed panel at 2 s.
			Invoke("GameOver",2);
			
			Invoke("showAd",1.3f);
			
			failSound.SetActive(true);
			
			tryAgain.SetActive(true);
			
			isEntered=true;
			
		}
	}
	
	
	void GameOver()
	{
		lvlFailed.SetActive(true);
	}
	

	
	void showAd()
	{
		// adCount is static, so it keeps counting across every failure. Calls 1 to 3 try each
		// network's interstitial in turn, and later calls skip the first network.
		adCount++;
		if (adCount < 4) 
		{
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250),admob.AdPosition.MIDDLE_LEFT , 0, "YOUR_NATIVE_AD_UNIT_ID_1", "Native3");
			if (HZInterstitialAd.IsAvailable())
			{
				Heyzap.HZInterstitialAd.fetch();
				Heyzap.HZInterstitialAd.show();
			} 
			else if (UnityEngine.Advertisements.Advertisement.IsReady()) 
			{
				UnityEngine.Advertisements.Advertisement.Show();
			}
			else if (admob.Admob.Instance().isInterstitialReady()) 
			{
				admob.Admob.Instance().showInterstitial();
				admob.Admob.Instance().loadInterstitial();
			} 
			else 
			{
				StartAppWrapper.loadAd();
				StartAppWrapper.showAd();
			}
		} 
		else if (adCount >= 4) 
		{
			// The reset happens before the ad is shown. Calls 4 and 5 use this chain, call 6
			// resets to 0 and still uses it, and the next call counts 1 again.
			if(adCount >= 6)
			{
				adCount=0;
			}
			admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250),admob.AdPosition.MIDDLE_LEFT , 0, "YOUR_NATIVE_AD_UNIT_ID_1", "Native3");
			if (UnityEngine.Advertisements.Advertisement.IsReady()) {
						UnityEngine.Advertisements.Advertisement.Show();
			} 
			else if (admob.Admob.Instance().isInterstitialReady()) 
			{
				admob.Admob.Instance().showInterstitial();
				admob.Admob.Instance().loadInterstitial();
			}
			else {
				StartAppWrapper.loadAd();
				StartAppWrapper.showAd();
			}
		}
	}
	

	}
