/*
 * Runs the level-clear sequence when the player vehicle reaches a trigger tagged Finish, and holds
 * this object still while the static GameOver flag is set. The finish trigger freezes the camera
 * and queues two timed calls: showAd at 2.5 seconds, then GameEnd at 3 seconds. GameEnd records
 * the cleared level, adds coins and nearly stops game time.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
using UnityEngine.Advertisements;
using StartApp;
using admob;

public class GamePlayController : MonoBehaviour {

	public GameObject lvlFailed;
	public GameObject lvlCleared;
	GameObject cloneObj ;
	public GameObject successSound;

	public GameObject clearText;

	GameObject fire1 ;
	GameObject fire2 ;
	public GameObject rccCamera;

	GameObject clonefire;

	/// <summary>
	/// Static so other scripts can set it; Start resets it to false because a static keeps its
	/// value across a scene reload.
	/// </summary>
	public static bool GameOver =false;

	bool adShowed;
	// Use this for initialization
	void Start () {
		rccCamera = GameObject.FindWithTag ("mainCam");
		GameOver = false;
		adShowed = false;
		AppController.isFinished = false;
	}

	// Update is called once per frame
	void Update () {
		
		if (GameOver) {
			gameObject.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		} else {
			gameObject.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.None;
		}
	}

	void OnTriggerEnter(Collider other){

		// adShowed makes this run only once per scene load, even if the vehicle enters the finish
		// trigger again.
		if (other.gameObject.tag == "Finish"&& !adShowed) {

			AppController.isFinished = true;
			successSound.SetActive (true);
			Invoke ("GameEnd",3f);
			// Invoke counts scaled time, so the ad is queued to run before GameEnd drops timeScale
			// almost to zero.
			Invoke ("showAd", 2.5f);
			clearText.SetActive (true);
			rccCamera.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			rccCamera.GetComponent<RCC_Camera> ().enabled=false;
			adShowed = true;
		}
	}
	void GameEnd(){
		lvlCleared.SetActive (true);
		// Marks the level as cleared; for example, GoToLevel 3 writes the key level3 = 1. Coins
		// then rise by 500, starting from 0 if the key is absent.
		PlayerPrefs.SetInt ("level" + AppController.GoToLevel, 1);
		PlayerPrefs.Save ();
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 500);
		PlayerPrefs.Save ();
		rccCamera.GetComponent <Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		rccCamera.GetComponent<RCC_Camera> ().enabled=false;
		Time.timeScale = 0.000001f;
	}

	/// <summary>
	/// Shows the first ad source that is ready, in a fixed order, and falls back to StartApp when
	/// none is. The Native3 banner opened here is removed by LEvelController.
	/// </summary>
	void showAd(){
		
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
	}
}
