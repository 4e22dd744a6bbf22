/*
 * Drives the in-level UI. It sets the steering mode from the chosen control type, decides whether
 * the tutorial or the go prompt shows, and handles each button through ButtonClick, which branches
 * on a string passed by the button. Pause and the control-help screen freeze the RCC camera and
 * set timeScale to a tiny value instead of zero; resume and cancel undo both. It works with
 * GamePlayController through the static GameOver flag, and with AppController statics that carry
 * the level and mode across scene loads.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Heyzap;
using StartApp;
using admob;

public class LEvelController : MonoBehaviour {
	

	public GameObject pauseMenu;

	public GameObject loadingObj;

	public GameObject Cam_Object;

	public GameObject soundObj;

	public GameObject tutorial;

	public GameObject go;
	bool ispaused ;
	bool isInfo;
	int lvlNumber;

	public AudioClip clickButton;
	AudioSource aud;
	// Use this for initialization
	void Start () {
		ispaused = false;
		isInfo = false;
		// Control type 0 uses the on-screen wheel, 1 uses the accelerometer and 2 uses neither
		// (left and right buttons); any other value leaves RCC_Settings unchanged.
		if (AppController.controlType == 0) {
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = true;
		}
		if (AppController.controlType == 1) {
			RCC_Settings.Instance.useAccelerometerForSteering = true;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
		}
		if (AppController.controlType == 2) {
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
		}

		// The tutorial shows until Count exceeds 4. For example, with Count at 4 the tutorial
		// shows, cancel raises Count to 5, and the next load goes straight to the go prompt.
		if (PlayerPrefs.GetInt ("Count") > 4) {
			tutorial.SetActive (false);
			go.SetActive (true);
			AppController.Go = true;
		} else {
			tutorial.SetActive (true);
			go.SetActive (false);
			AppController.Go = false;
		}

		ispaused = false;
		aud = GetComponent<AudioSource> ();
		// Clears native banners left over from clear or pause screens before showing the top
		// banner.
		Admob.Instance ().removeNativeBanner ("Native2");
		Admob.Instance ().removeNativeBanner ("Native3");
		Admob.Instance ().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_LEFT, 0,"defaultBanner");
	}

	// Update is called once per frame
	void Update () {

	}

	void loadToNextLevel(){		
		Application.LoadLevel (1);
	}

	void loading(){
		loadingObj.SetActive (false);
	}

	void Click(){
		aud.PlayOneShot (clickButton);
	}

	/// <summary>
	/// A string that matches none of the branches only plays the click sound.
	/// </summary>
	public void ButtonClick(string s){
		Click ();
		if (s == "next") {
			GamePlayController.GameOver = false;
			// timeScale is restored before the Invoke, because Invoke counts scaled time and would
			// not fire in the near-frozen state that GameEnd leaves.
			Time.timeScale = 1;
			RCC_UIController.ischangeRcc = false;
			soundObj.SetActive (false);
			AppController.IsNextLevel = true;
			loadingObj.SetActive (true);
			Invoke ("loadToNextLevel", 0.5f);

			Admob.Instance ().removeNativeBanner ("Native2");
			Admob.Instance ().removeNativeBanner ("Native3");
		}
		if (s == "reply") {
			GamePlayController.GameOver = false;
			Time.timeScale = 1;
			RCC_UIController.ischangeRcc = false;
			soundObj.SetActive (false);

			Admob.Instance ().removeNativeBanner ("Native2");
			Admob.Instance ().removeNativeBanner ("Native3");
			// Reloads the current scene; GameOver and timeScale are reset first because both keep
			// their values across the load.
			Application.LoadLevel (Application.loadedLevel);
		}
		if (s == "steering") {
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = true;

		}
		if (s == "tilt") {
			RCC_Settings.Instance.useAccelerometerForSteering = true;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
		}
		if (s == "LftRightBtns") {
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
		}
		if (s == "menu") {
			Admob.Instance ().removeBanner ("defaultBanner");
			Admob.Instance ().removeNativeBanner ("Native3");
			Time.timeScale = 1;
			soundObj.SetActive (false);
			AppController.IsNextLevel = false;
			RCC_UIController.ischangeRcc = false;
			Application.LoadLevel (0);
		}
		if (s == "resume") {
			
			Time.timeScale = 1;
			Admob.Instance ().removeNativeBanner ("Native2");
			Admob.Instance ().removeNativeBanner ("Native3");
			soundObj.SetActive (false);
			Cam_Object.GetComponent<RCC_Camera> ().enabled = true;
			Cam_Object.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.None;
			pauseMenu.SetActive (false);
		}
		if (s == "control") {
			tutorial.SetActive (true);
			isInfo = true;
			Cam_Object.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			Cam_Object.GetComponent<RCC_Camera> ().enabled = false;
			Time.timeScale = 0.000001f;
		}
		if (s == "cancel") {
			// isInfo separates the first-run tutorial from the help screen opened by control,
			// which froze time and the camera and so needs them restored.
			if (!isInfo) {
				PlayerPrefs.SetInt ("Count", PlayerPrefs.GetInt ("Count") + 1);
				tutorial.SetActive (false);
				if (PlayerPrefs.GetInt ("Count") <= 5) {
					go.SetActive (true);
					AppController.Go = true;
				}
			} else {
				Time.timeScale = 1;
				Cam_Object.GetComponent<RCC_Camera> ().enabled = true;
				Cam_Object.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.None;
				tutorial.SetActive (false);
				isInfo = false;
			}
		}
		if(s == "pause"){
			Cam_Object.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			Cam_Object.GetComponent<RCC_Camera> ().enabled = false;
			pauseMenu.SetActive (true);
			// ispaused stays true for the rest of the scene, so the ad chain runs only on the
			// first pause after each load.
			if (!ispaused) {

				Admob.Instance().showNativeBannerRelative(new AdSize(280,250), AdPosition.MIDDLE_LEFT, 0, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX","Native3");
				if (Advertisement.IsReady()) {
					Advertisement.Show ();
				} 
				else if (Admob.Instance ().isInterstitialReady ()) {
					Admob.Instance ().showInterstitial ();
					Admob.Instance ().loadInterstitial ();
				} else if (HZInterstitialAd.IsAvailable ()) {
					HZInterstitialAd.fetch ();
					HZInterstitialAd.show ();
				} else {
					StartAppWrapper.loadAd ();
					StartAppWrapper.showAd ();
				} 		
				ispaused = true;
			}
			Time.timeScale = 0.000001f;
		}

	}
}
