/*
 * Plays the game in xUnit through the console host: each test builds a scene with Player.Load,
 * sends the host's text commands through Program.Command, then checks which objects are active,
 * saved PlayerPrefs, static flags and the lines the ad classes print. All of that state is static,
 * so the Game constructor resets it before every test and the assembly turns parallel runs off.
 * Console output is captured for Printed and restored on Dispose. Waits run in 0.02-second frames,
 * so timings are asserted just before and after each expected moment.
 */
using System;
using System.IO;
using System.Linq;
using admob;
using Heyzap;
using StartApp;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the game through the host's scenes and commands, from a clean state.
public abstract class Game : IDisposable {
	/// <summary>
	/// 126 is 2+4+8+16+32+64, every freeze flag at once: all position and rotation axes locked.
	/// </summary>
	const RigidbodyConstraints Frozen = (RigidbodyConstraints)126;
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected Game ()
	{
		// Saved values such as Coins, Count or level unlocks would otherwise carry over to the
		// next test.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = AudioListener.volume = 1;
		AppController.GoToLevel = AppController.controlType = 0;
		AppController.IsNextLevel = AppController.isFinished = AppController.Go = false;
		// The scripts' static counters and flags outlive scene loads, so each is zeroed here.
		Carselection.count = ChainController.adCount = RCC_UIController.ChangeCount = 0;
		ChainController.isEntered = GamePlayController.GameOver = AdInitialization.SplAdmob = RCC_UIController.ischangeRcc = false;
		// No ad network is ready until the game or the test makes it so.
		Admob.initialised = Admob.interstitialReady = Advertisement.ready = HeyzapAds.started = HZInterstitialAd.available = false;
		StartAppWrapper.initialised = StartAppWrapper.ready = Player.quit = false;
		Scenes.Register ();
		Console.SetOut (output);
	}

	public void Dispose () { Console.SetOut (console); }

	/// <summary>
	/// Each command is followed by one frame unless it is wait, show or unrecognised.
	/// </summary>
	protected static void Do (params string[] commands)
	{
		foreach (string c in commands)
			Program.Command (c);
	}

	/// <summary>
	/// Finds by name whether active or not; a missing name gives null, and Shown then throws.
	/// </summary>
	protected static GameObject Obj (string name) { return Player.objects.Find (g => g.name == name); }

	protected static bool Shown (string name) { return Obj (name).activeSelf; }

	protected static float SliderValue (string name) { return Obj (name).GetComponent<Slider> ().value; }

	// What the game printed since the last call.
	protected string Printed ()
	{
		string s = output.ToString ();
		// Emptying the buffer makes the next call return only newer output.
		output.GetStringBuilder ().Clear ();
		return s;
	}

	protected static void AssertCamera (bool stopped)
	{
		// Stopped means every axis frozen, the camera script disabled and a time scale of
		// 0.000001; running means no constraints, enabled and 1.
		Assert.Equal (stopped ? Frozen : RigidbodyConstraints.None, Obj ("RCC camera").GetComponent<Rigidbody> ().constraints);
		Assert.Equal (!stopped, Obj ("RCC camera").GetComponent<RCC_Camera> ().enabled);
		Assert.Equal (stopped ? 0.000001f : 1f, Time.timeScale);
	}

	protected static void AssertFrozen (string name, bool frozen)
	{
		Assert.Equal (frozen ? Frozen : RigidbodyConstraints.None, Obj (name).GetComponent<Rigidbody> ().constraints);
	}
}

public class SplashTests : Game {
	[Fact]
	public void SplashInitialisesTheAdsShowsTheInterstitialOnceAndOpensTheMenuAfterSixSeconds ()
	{
		// With time scale 0 a frame adds no time, so no Invoke could come due; the test expects
		// the splash to set the scale back to 1.
		Time.timeScale = 0;
		Player.Load (0);
		// 295 frames: still scene 0, and the AdMob interstitial printed exactly once.
		Do ("wait 5.9");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Advertisement.ready && HZInterstitialAd.available && StartAppWrapper.ready);
		Assert.Single (Printed ().Split ('\n'), l => l == "[AdMob] interstitial shown");
		Assert.Equal (0, Application.loadedLevel);
		// Ten more frames pass six seconds; the load happens at the end of a frame.
		Do ("wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void SplashWithAdsUnlockedInitialisesNoNetworkAndStillMovesOn ()
	{
		PlayerPrefs.SetInt ("ADSUNLOCK", 1);
		Player.Load (0);
		Do ("wait 6.1");
		// Empty output also rules out any Debug.Log line.
		Assert.Equal ("", Printed ());
		Assert.Equal (1, Application.loadedLevel);
	}
}

public class MenuTests : Game {
	[Fact]
	public void PlaySelectAndBackMoveBetweenTheMenuScreens ()
	{
		Player.Load (1);
		Assert.True (Shown ("start screen"));
		Do ("click Controller Play");
		Assert.True (Shown ("car selection") && !Shown ("start screen"));
		Do ("click Carselection Select");
		Assert.True (Shown ("level selection") && !Shown ("car selection"));
		Do ("click Controller Back");
		Assert.True (Shown ("car selection") && !Shown ("level selection"));
		Do ("click Carselection Back");
		Assert.True (Shown ("start screen") && !Shown ("car selection"));
	}

	[Fact]
	public void NextInALevelOpensTheMenuOnLevelSelection ()
	{
		Player.Load (2);
		// The menu reached from a level opens on level selection and clears IsNextLevel.
		Do ("click LEvelController next", "wait 0.6");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Shown ("level selection") && !Shown ("start screen"));
		Assert.False (AppController.IsNextLevel);
	}

	[Fact]
	public void ClearedLevelsLoseTheirLocksAndNextAndPrevSwitchGroups ()
	{
		// Level 3 saved as cleared hides "lock 3" but not "lock 4".
		PlayerPrefs.SetInt ("level3", 1);
		Player.Load (1);
		Assert.False (Shown ("lock 3"));
		Assert.True (Shown ("lock 4"));
		Do ("click Controller Next");
		Assert.True (Shown ("levels 11-20") && !Shown ("levels 1-10"));
		Do ("click Controller Prev");
		Assert.True (Shown ("levels 1-10") && !Shown ("levels 11-20"));
	}

	[Fact]
	public void RemoveAdsHidesEveryLock ()
	{
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Player.Load (1);
		// One frame after the load, so Update has run once.
		Do ("wait 0.02");
		Assert.DoesNotContain (Player.objects, g => g.name.StartsWith ("lock") && g.activeSelf);
	}

	[Fact]
	public void SoundTurnsSoundOffAndMuteTurnsItBackOn ()
	{
		Player.Load (1);
		Do ("click Controller Sound");
		Assert.Equal (1, PlayerPrefs.GetInt ("soundoff"));
		Assert.Equal (0f, AudioListener.volume);
		Assert.True (Shown ("mute button") && !Shown ("sound button"));
		Do ("click Controller Mute");
		Assert.Equal (1f, AudioListener.volume);
		Assert.True (Shown ("sound button") && !Shown ("mute button"));
	}

	[Fact]
	public void QuitOffersTheRatePromptUntilNowIsTappedThenAsksToConfirm ()
	{
		Player.Load (1);
		Do ("click Controller quit");
		Assert.True (Shown ("rate prompt") && !Shown ("quit dialog"));
		Do ("click Controller later");
		Assert.True (Shown ("quit dialog") && !Shown ("rate prompt"));
		// "no" closes the quit dialog; without IsRateUs the next quit shows the rate prompt again.
		Do ("click Controller no", "click Controller quit");
		Assert.True (Shown ("rate prompt") && !Shown ("quit dialog"));
		Do ("click Controller now");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=", Printed ());
		Assert.Equal (1, PlayerPrefs.GetInt ("IsRateUs"));
		// Once "now" has stored IsRateUs, quit goes straight to the confirm dialog.
		Do ("click Controller quit");
		Assert.True (Shown ("quit dialog") && !Shown ("rate prompt"));
		Do ("click Controller yes");
		Assert.True (Player.quit);
	}

	[Fact]
	public void RateAndMoreOpenTheStoreAndRateDialogueOpensTheDialog ()
	{
		Player.Load (1);
		Do ("click Controller Rate", "click Controller More", "click Controller Rate Dialogue");
		// The details line must come directly before the developer line; ".*" also takes a
		// carriage return, so either newline style passes.
		Assert.Matches ("OpenURL .*/details\\?id=.*\nOpenURL .*/developer\\?id=", Printed ());
		Assert.True (Shown ("rate dialog"));
	}
}

public class CarSelectionTests : Game {
	[Fact]
	public void NextBrowsesTheCarsWithTheirStatsPricesAndButtons ()
	{
		PlayerPrefs.SetInt ("Coins", 1500);
		PlayerPrefs.SetInt ("car2", 1);
		Player.Load (1);
		// One frame so the coins label and sliders are filled.
		Do ("wait 0.02");
		Assert.Equal ("1500", Obj ("coins label").GetComponent<Text> ().text);
		Assert.True (Shown ("car 0") && Shown ("select button") && !Shown ("previous button"));
		Assert.Equal (0.1f, SliderValue ("speed slider"));
		Do ("click Carselection Next");
		Assert.True (Shown ("car 1") && !Shown ("car 0") && Shown ("price car 1") && Shown ("previous button"));
		// Car 1 has no saved key, so it shows the unlock button; "car2" set to 1 makes car 2
		// selectable.
		Assert.True (Shown ("unlock button") && !Shown ("select button"));
		Assert.Equal (0.35f, SliderValue ("accel slider"));
		// Unlock for an unowned car opens the shop.
		Do ("click Carselection unlock");
		Assert.True (Shown ("shop"));
		Do ("click Carselection Next");
		Assert.True (Shown ("price car 2") && !Shown ("price car 1") && Shown ("select button") && !Shown ("unlock button"));
		Assert.Equal (0.68f, SliderValue ("agility slider"));
		Do ("click Carselection Next");
		// Car 3 is the last, so the next button hides; it is not owned.
		Assert.True (Shown ("car 3") && !Shown ("next button") && Shown ("unlock button"));
		Assert.Equal (1f, SliderValue ("energy slider"));
	}

	[Fact]
	public void PreviousShowsEachCarsOwnButtonAndPriceAndCarZeroIsAlwaysOwned ()
	{
		PlayerPrefs.SetInt ("car2", 1);
		Player.Load (1);
		Do ("click Carselection Next", "click Carselection Next", "click Carselection Next", "click Carselection Previous");
		Assert.True (Shown ("car 2") && Shown ("next button") && Shown ("select button") && Shown ("price car 2"));
		Assert.Equal (0.67f, SliderValue ("recharge slider"));
		Do ("click Carselection Previous");
		Assert.True (Shown ("unlock button") && !Shown ("select button") && Shown ("price car 1"));
		Do ("click Carselection Previous");
		Assert.True (Shown ("select button") && !Shown ("unlock button") && !Shown ("previous button"));
		// Car 0 shows no price and is selectable with no saved key.
		Assert.DoesNotContain (Player.objects, g => g.name.StartsWith ("price") && g.activeSelf);
	}
}

public class LevelTests : Game {
	[Fact]
	public void ALevelButtonShowsLoadingAndAnAdThenPlacesTheChosenCarAtTheLevelsStart ()
	{
		Admob.initialised = Admob.interstitialReady = true;
		Player.Load (1);
		// Selects car 1, then chooses level button "6".
		Do ("click Carselection Next", "click Controller 6");
		Assert.True (Shown ("loading") && !Shown ("level selection"));
		// 15 frames: the ad has shown but scene 1 is still loaded; the level loads within 0.6 s
		// more.
		Do ("wait 0.3");
		Assert.Contains ("[AdMob] interstitial shown", Printed ());
		Assert.Equal (1, Application.loadedLevel);
		Do ("wait 0.6");
		Assert.Equal (2, Application.loadedLevel);
		// The vehicle matches the chosen car and the level objects the chosen level; the car takes
		// start point 1, as the table below also gives for level 6.
		Assert.True (Shown ("vehicle 1") && !Shown ("vehicle 0") && Shown ("level objects 6"));
		Assert.Equal (Obj ("start point 1").transform.position, Obj ("vehicle 1").transform.position);
		Assert.Equal (Obj ("start point 1").transform.rotation, Obj ("vehicle 1").transform.rotation);
	}

	[Fact]
	public void EachLevelUsesItsStartPointAndOthersSpawnNoCar ()
	{
		// Expected start point for GoToLevel 0 to 10; the -1 for level 10 means vehicle 0 stays
		// hidden.
		int[] point = { 0, 1, 0, 1, 2, 2, 1, 0, 2, 0, -1 };
		for (int level = 0; level < point.Length; level++) {
			AppController.GoToLevel = level;
			Player.Load (2);
			Assert.Equal (point[level] >= 0, Shown ("vehicle 0"));
			if (point[level] >= 0)
				Assert.Equal (Obj ("start point " + point[level]).transform.position, Obj ("vehicle 0").transform.position);
		}
	}

	[Fact]
	public void FinishingShowsTheClearedPanelAndPaysAfterThreeSeconds ()
	{
		AppController.GoToLevel = 4;
		Advertisement.ready = true;
		Player.Load (2);
		Do ("finish");
		Assert.True (Shown ("success sound") && Shown ("clear text") && AppController.isFinished);
		// Right after finishing only the camera's constraints are checked; time scale and the
		// camera script are checked after three seconds.
		AssertFrozen ("RCC camera", true);
		// 125 frames: the video has shown, the cleared panel not yet.
		Do ("wait 2.5");
		Assert.Contains ("[Unity Ads] video shown", Printed ());
		Assert.False (Shown ("level cleared"));
		Do ("wait 0.5");
		Assert.True (Shown ("level cleared"));
		// Level 4 saved as cleared and 500 coins paid once.
		Assert.Equal (1, PlayerPrefs.GetInt ("level4"));
		Assert.Equal (500, PlayerPrefs.GetInt ("Coins"));
		AssertCamera (true);
	}

	[Fact]
	public void FinishCountsOncePerLevelLoad ()
	{
		Advertisement.ready = true;
		Player.Load (2);
		// The second finish is ignored: one video, 500 coins.
		Do ("finish", "finish", "wait 3");
		Assert.Single (Printed ().Split ('\n'), l => l == "[Unity Ads] video shown");
		Assert.Equal (500, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void BreakingTheChainEndsTheLevel ()
	{
		Advertisement.ready = true;
		Player.Load (2);
		Do ("break");
		Assert.True (GamePlayController.GameOver && Shown ("fail sound") && Shown ("try again"));
		AssertFrozen ("vehicle 0", true);
		// Blast copies come from Instantiate, named "blast(Clone)", one at each fire in creation
		// order.
		Assert.Equal (new[] { Obj ("fire1").transform.position, Obj ("fire2").transform.position },
			Player.objects.Where (g => g.name == "blast(Clone)").Select (g => g.transform.position));
		// 65 frames: ad shown, failed panel not yet; it appears by two seconds.
		Do ("wait 1.3");
		Assert.Contains ("[Unity Ads] video shown", Printed ());
		Assert.False (Shown ("level failed"));
		Do ("wait 0.7");
		Assert.True (Shown ("level failed"));
	}

	[Fact]
	public void ABreakAfterFinishingOrASecondBreakChangesNothing ()
	{
		Player.Load (2);
		// A break after finishing ends nothing and leaves vehicle 0 unfrozen.
		Do ("finish", "break", "wait 2.1");
		Assert.False (GamePlayController.GameOver || Shown ("level failed") || Shown ("try again"));
		AssertFrozen ("vehicle 0", false);
		Player.Load (2);
		Do ("break", "break", "wait 2.1");
		// The second break adds no blast and no ad request.
		Assert.Equal (2, Player.objects.Count (g => g.name == "blast(Clone)"));
		Assert.Equal (1, ChainController.adCount);
	}

	[Fact]
	public void ChainAdsTryHeyzapFirstOnCallsOneToThreeAndAgainAfterSix ()
	{
		Advertisement.ready = true;
		// adCount is reset only by the constructor, so round n is the nth ad request across loads;
		// Heyzap availability is restored each round because showing clears it.
		for (int call = 1; call <= 7; call++) {
			HZInterstitialAd.available = true;
			Player.Load (2);
			Do ("break", "wait 1.3");
			Assert.Contains (call < 4 || call == 7 ? "[Heyzap]" : "[Unity Ads]", Printed ());
		}
	}

	[Fact]
	public void PauseResumeReplyAndMenu ()
	{
		Advertisement.ready = true;
		Player.Load (2);
		Do ("click LEvelController pause");
		Assert.True (Shown ("pause menu"));
		AssertCamera (true);
		// The first pause shows a Unity Ads video; the second pause below shows none.
		Assert.Contains ("[Unity Ads]", Printed ());
		Do ("click LEvelController resume");
		Assert.False (Shown ("pause menu") || Shown ("sound"));
		AssertCamera (false);
		Do ("click LEvelController pause");
		Assert.DoesNotContain ("[Unity Ads]", Printed ());
		// "reply" reloads scene 2 with the sound object back and normal time scale.
		Do ("click LEvelController reply");
		Assert.Equal (2, Application.loadedLevel);
		Assert.True (Shown ("sound") && !Shown ("pause menu"));
		Assert.Equal (1f, Time.timeScale);
		Do ("click LEvelController menu");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void SteeringButtonsAndControlTypeSetRccSteering ()
	{
		Player.Load (2);
		foreach (var (press, tilt, wheel) in new[] { ("tilt", true, false), ("steering", false, true), ("LftRightBtns", false, false) }) {
			Do ("click LEvelController " + press);
			// tilt sets only the accelerometer, steering only the wheel, LftRightBtns neither.
			Assert.Equal ((tilt, wheel), (RCC_Settings.Instance.useAccelerometerForSteering, RCC_Settings.Instance.useSteeringWheelForSteering));
		}
		foreach (var (type, tilt, wheel) in new[] { (0, false, true), (1, true, false), (2, false, false), (3, true, true) }) {
			// Both flags start true so each load must visibly change them; type 3 expects both
			// left true.
			RCC_Settings.Instance.useAccelerometerForSteering = RCC_Settings.Instance.useSteeringWheelForSteering = true;
			AppController.controlType = type;
			Player.Load (2);
			Assert.Equal ((tilt, wheel), (RCC_Settings.Instance.useAccelerometerForSteering, RCC_Settings.Instance.useSteeringWheelForSteering));
		}
	}

	[Fact]
	public void TheTutorialShowsUntilItsFifthDismissal ()
	{
		// Count 4 shows the tutorial and holds Go false; cancel raises Count to 5.
		PlayerPrefs.SetInt ("Count", 4);
		Player.Load (2);
		Assert.True (Shown ("tutorial") && !Shown ("go") && !AppController.Go);
		Do ("click LEvelController cancel");
		Assert.True (!Shown ("tutorial") && Shown ("go") && AppController.Go);
		Assert.Equal (5, PlayerPrefs.GetInt ("Count"));
		// Go is static, so clearing it shows that the next load sets it again; at Count 5 the
		// tutorial is skipped.
		AppController.Go = false;
		Player.Load (2);
		Assert.True (!Shown ("tutorial") && Shown ("go") && AppController.Go);
	}

	[Fact]
	public void ControlOpensTheTutorialAndCancelRestoresWithoutCounting ()
	{
		PlayerPrefs.SetInt ("Count", 5);
		Player.Load (2);
		Do ("click LEvelController control");
		Assert.True (Shown ("tutorial"));
		AssertCamera (true);
		Do ("click LEvelController cancel");
		Assert.False (Shown ("tutorial"));
		AssertCamera (false);
		Assert.Equal (5, PlayerPrefs.GetInt ("Count"));
	}

	[Fact]
	public void SwitchTogglesTheChainedCarsAndWrapsAboveOne ()
	{
		Player.Load (2);
		for (int press = 0; press <= 2; press++) {
			// Press 0 only runs a frame to show the starting state; presses 1 and 2 raise
			// ChangeCount.
			Do (press == 0 ? "wait 0.02" : "switch");
			bool first = press == 1;
			Assert.Equal ((first, !first), (Obj ("chained car 1").GetComponent<RCC_CarControllerV3> ().enabled, Obj ("chained car 2").GetComponent<RCC_CarControllerV3> ().enabled));
			Assert.Equal (first ? (0.05f, 0.751f) : (0.75f, 0.05f), (Obj ("chained car 1").GetComponent<Rigidbody> ().drag, Obj ("chained car 2").GetComponent<Rigidbody> ().drag));
			Assert.Equal (!first, RCC_UIController.ischangeRcc);
			// The count is back to 0 after the second press, so it wraps above one.
			Assert.Equal (press % 2, RCC_UIController.ChangeCount);
		}
	}

	[Fact]
	public void ObjectsOrbitTheSphereAtTheirSpeedAndCylindersSpinAtThirty ()
	{
		Player.Load (2);
		// 50 frames. Starting 5 units from the sphere at the origin, 45 degrees about y gives x =
		// 5·cos 45 ≈ 3.54 and z = −3.54.
		Do ("wait 1");
		Assert.Equal ("(3.54, 0.00, -3.54)", Obj ("orbiter").transform.position.ToString ());
		// Precision 2 compares the yaw to two decimal places.
		Assert.Equal (30f, Obj ("cylinder").transform.rotation.eulerAngles.y, 2);
	}
}
