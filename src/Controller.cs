/*
 * Runs the main menu and the level list. Start sets up banner ads, opens either menus[2] or
 * menus[0], and hides the lock sprites of levels whose "level"+i flag is 1. Each frame, Update
 * applies the "soundoff" flag to the global volume and to the sound and mute buttons, and hides
 * every lock sprite when "RemoveAds" is 1. onButtonPress maps button names to menu switches,
 * rating prompts, links and sound settings. Any other name is parsed as a level number, which
 * shows a loading menu and an ad, then loads a scene asynchronously.
 */
using UnityEngine;

using UnityEngine.Advertisements;


public class Controller : MonoBehaviour {
	
	/// <summary>
	/// Start indexes this by level from 0 to 19, so it needs at least twenty entries.
	/// </summary>
	public GameObject[] lockSprite;
	private int levelnumber;
	
	public GameObject[] menus;
	
	public GameObject soundButton;
	public GameObject muteButton;
    public GameObject askToQuit;
    public GameObject AskToRate;
	public GameObject levelsGroup1;
	public GameObject levelsGroup2;
	
	public AudioClip clickButton;
	private AudioSource aud;
	void Start () 
	{
		admob.Admob.Instance().removeNativeBanner("Native2");
		admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(280, 250),admob.AdPosition.MIDDLE_LEFT , 0, "YOUR_NATIVE_AD_UNIT_ID_2", "Native3");
		// When AppController.IsNextLevel is set, menus[2] opens instead of menus[0]. The flag is
		// then cleared, so only this Start uses it.
		if(AppController.IsNextLevel)
		{
			menus[2].SetActive(true);
			menus[0].SetActive(false);
			AppController.IsNextLevel=false;
		} 
		else
		{
			menus[0].SetActive(true);
			menus[2].SetActive(false);
		}
        for(int i=0;i<20;i++)
        {
            if(PlayerPrefs.GetInt("level"+i)==1)
            {
                lockSprite[i].SetActive(false);
				Debug.Log("PlayerPrefs.GetInt"+PlayerPrefs.GetInt("level"+i));
                Debug.Log("menu" + PlayerPrefs.GetInt("level"));

            }
        }
		aud = GetComponent<AudioSource>();
	}
	// Update is called once per frame
	void Update ()
	{
		// A value of 0, or no stored value, means sound is on. Any other value mutes through
		// AudioListener.volume.
		if(PlayerPrefs.GetInt("soundoff")==0)
		{
			AudioListener.volume = 1.0f;
			muteButton.SetActive(false);
			soundButton.SetActive(true);
		}
		else
		{
			AudioListener.volume = 0.0f;
			muteButton.SetActive(true);
			soundButton.SetActive(false);
		}
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
						foreach (GameObject g in lockSprite) {
								g.SetActive (false);
						}
				}
		
	}
	void Click()
	{
	aud.PlayOneShot(clickButton);
	}
	
	public void onButtonPress (string btn)
	{

		
		
		if(btn == "Play")
		{
			menus[1].SetActive(true);
			menus[0].SetActive(false);
			admob.Admob.Instance().removeNativeBanner("Native2");
			admob.Admob.Instance().removeNativeBanner("Native3");
			Click();
			
		}
		else if(btn == "Remove Ads")
		{
			Debug.Log("Remove ads calling");
 			 
		}
		else if(btn == "Back")
		{
			menus[1].SetActive(true);
			menus[2].SetActive(false);
			admob.Admob.Instance().removeNativeBanner("Native2");
			admob.Admob.Instance().removeNativeBanner("Native3");
		}
		else if(btn == "Rate Dialogue")
		{
			menus[4].SetActive(true);
		}
		
		
	
		
else if(btn == "quit")
		
		{
			Click();
            // If IsRateUs is 1, quitting goes straight to the confirmation. Otherwise the rate
            // prompt comes first, and its "later" button leads on to the quit prompt.
            if(PlayerPrefs.GetInt("IsRateUs")==1)
            {
                askToQuit.SetActive(true);
            }
            else
            {
                AskToRate.SetActive(true);
            }
		}
else if(btn == "yes")
		{
			Click();
			Application.Quit();
		}
		
else if(btn == "no")
		{
			Click();
			askToQuit.SetActive(false);
		}
        else if (btn == "now")
        {

            Click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    // Storing IsRateUs makes later quit presses skip the rate prompt.
    PlayerPrefs.SetInt("IsRateUs",1);
            PlayerPrefs.Save();
            AskToRate.SetActive(false);
        }
        else if (btn == "later")
        {
            AskToRate.SetActive(false);
            askToQuit.SetActive(true);
            Click();
        }
        else if (btn == "Rate")
        {
            Click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
            
        }
		
		
		 else if(btn == "More")
		{
			Click();
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
		}
		
		
		else if(btn == "Sound")
		{
			// The Sound button is visible while sound is on. Pressing it stores soundoff 1, and
			// Update mutes on the next frame.
			PlayerPrefs.SetInt("soundoff",1);
			Click();
		}
		
		else if(btn == "Mute")
		{
			Click();
			PlayerPrefs.SetInt("soundoff",0);
		}
		
		else if(btn == "Next")
		{

			Debug.Log("Here");
			levelsGroup1.SetActive(false);
			levelsGroup2.SetActive(true);
			Click();
			
		}
			
		else if(btn == "Prev")
		{
			levelsGroup1.SetActive(true);
			levelsGroup2.SetActive(false);
			Click();
			
		}
		
		
		else
		{	
			// Any name not matched above must be a level number string. Otherwise int.Parse throws
			// before GoToLevel is set.
			Click();

				AppController.GoToLevel = int.Parse (btn);
				menus [2].SetActive (false);
				menus [3].SetActive (true);
				// The ad runs at 0.3 s, ahead of the scene load at 0.9 s, while menus[3] is
				// showing.
				Invoke ("showAdd", 0.3f);
				Invoke ("loadToNextLevel", 0.9f);
		}
	}
	
void loadToNextLevel()
{
	// Starts loading the scene at build index 2 asynchronously.
	Application.LoadLevelAsync(2);
}

void showAdd()
{admob.Admob.Instance().removeBanner("defaultBanner");
	admob.Admob.Instance().removeNativeBanner("Native3");
	admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(525, 260),admob.AdPosition.TOP_CENTER , 0, "YOUR_NATIVE_AD_UNIT_ID_3", "Native2");
	admob.Admob.Instance().showInterstitial();
	admob.Admob.Instance().loadInterstitial();
	
}

	}
