// The game's three scenes, built in code as Unity would load them from the editor: each script's
// fields wired to objects named for what they are. The project ships no art.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Player.Load after the last scene's objects are cleared; objects join
/// the scene as they are made, so creation order is the order lookups and "show" see.
/// </summary>
public static class Scenes {

	public static void Register ()
	{
		Player.Register (0, () => Add<AdInitialization> ("AdInitialization"));
		Player.Register (1, Menu);
		Player.Register (2, Level);
	}

	static void Menu ()
	{
		// Controller and Carselection get the same panel array, so either can switch screens; only
		// the start screen begins active.
		GameObject[] menus = { Make ("start screen"), Make ("car selection", false), Make ("level selection", false), Make ("loading", false), Make ("rate dialog", false) };
		Controller c = Add<Controller> ("Controller");
		c.gameObject.AddComponent<AudioSource> ();
		c.menus = menus;
		// Twenty active objects named "lock 0" to "lock 19".
		c.lockSprite = Make ("lock", 20, true);
		c.levelsGroup1 = Make ("levels 1-10");
		c.levelsGroup2 = Make ("levels 11-20", false);
		c.soundButton = Make ("sound button");
		c.muteButton = Make ("mute button");
		c.askToQuit = Make ("quit dialog", false);
		c.AskToRate = Make ("rate prompt", false);
		Carselection s = Add<Carselection> ("Carselection");
		s.gameObject.AddComponent<AudioSource> ();
		s.menus = menus;
		// "car 0" to "car 3", all active when built.
		s.cars = Make ("car", 4, true);
		s.Buttons = new[] { Make ("select button"), Make ("unlock button", false) };
		s.price = new[] { Make ("price car 1", false), Make ("price car 2", false), Make ("price car 3", false) };
		s.nextButton = Make ("next button");
		s.previousButton = Make ("previous button");
		s.shop = Make ("shop", false);
		s.speedSlider = Add<Slider> ("speed slider");
		s.energySlider = Add<Slider> ("energy slider");
		s.rechargeSlider = Add<Slider> ("recharge slider");
		s.accelSlider = Add<Slider> ("accel slider");
		s.agilitySlider = Add<Slider> ("agility slider");
		s.CoinsLabel = Add<Text> ("coins label");
	}

	static void Level ()
	{
		LEvelController l = Add<LEvelController> ("LEvelController");
		l.gameObject.AddComponent<AudioSource> ();
		l.pauseMenu = Make ("pause menu", false);
		l.loadingObj = Make ("loading", false);
		l.Cam_Object = Make ("RCC camera");
		l.Cam_Object.tag = "mainCam";
		// This Rigidbody and RCC_Camera are what the tests inspect to tell whether play is
		// stopped.
		l.Cam_Object.AddComponent<Rigidbody> ();
		l.Cam_Object.AddComponent<RCC_Camera> ();
		l.soundObj = Make ("sound");
		l.tutorial = Make ("tutorial", false);
		l.go = Make ("go", false);
		// These four are shared by every vehicle's GamePlayController, and the failed panel also
		// by the chain.
		GameObject cleared = Make ("level cleared", false), failed = Make ("level failed", false);
		GameObject success = Make ("success sound", false), clear = Make ("clear text", false);
		Spawner s = Add<Spawner> ("Spawner");
		s.vehicle = Make ("vehicle", 4, false);
		foreach (GameObject v in s.vehicle) {
			Car (v);
			GamePlayController g = v.AddComponent<GamePlayController> ();
			g.lvlCleared = cleared;
			g.lvlFailed = failed;
			g.successSound = success;
			g.clearText = clear;
		}
		s.startPoint = Make ("start point", 3, true);
		for (int i = 0; i < 3; i++) {
			// Start point i sits at x = 100(i+1), turned 90(i+1) degrees about y: point 2 is at
			// (300, 0, 10) facing 270.
			s.startPoint[i].transform.position = new Vector3 (100 * (i + 1), 0, 10);
			s.startPoint[i].transform.rotation = Quaternion.Euler (0, 90 * (i + 1), 0);
		}
		s.levelNumber = Make ("level objects", 20, false);
		ChainController chain = Add<ChainController> ("chain");
		chain.lvlFailed = failed;
		chain.failSound = Make ("fail sound", false);
		chain.tryAgain = Make ("try again", false);
		// The break test expects blast copies at these two positions, in this order.
		Make ("fire1").transform.position = new Vector3 (0, 1, 20);
		Make ("fire2").transform.position = new Vector3 (0, 1, 30);
		CahngeRccControl r = Add<CahngeRccControl> ("CahngeRccControl");
		r.Car1 = Make ("chained car 1");
		r.Car2 = Make ("chained car 2");
		// Car returns the controller that rcc and rcc2 hold; these two cars are active, unlike the
		// four vehicles.
		r.rcc = Car (r.Car1);
		r.rcc2 = Car (r.Car2);
		rotatearound orbiter = Add<rotatearound> ("orbiter");
		orbiter.transform.position = new Vector3 (5, 0, 0);
		// The sphere keeps the origin as its position, so the orbiter starts 5 units from it.
		orbiter.sphereObject = Make ("sphere");
		orbiter.speed = 45;
		Add<rotatearound> ("cylinder").isCylender = true;
		GameObject finish = Make ("finish");
		finish.tag = "Finish";
		// The finish command finds this object by its tag and passes its Collider.
		finish.AddComponent<Collider> ();
	}

	static RCC_CarControllerV3 Car (GameObject g)
	{
		// Every car gets a Rigidbody, the component whose drag and constraints the tests and
		// "show" read.
		g.AddComponent<Rigidbody> ();
		return g.AddComponent<RCC_CarControllerV3> ();
	}

	static GameObject Make (string name, bool active = true)
	{
		// The public constructor adds the object to Player.objects; scripts on an inactive object
		// get no Awake or Start until it is activated.
		GameObject g = new GameObject (name);
		g.SetActive (active);
		return g;
	}

	static GameObject[] Make (string name, int count, bool active)
	{
		// Names get a space and an index from 0, e.g. "vehicle 0".
		return Enumerable.Range (0, count).Select (i => Make (name + " " + i, active)).ToArray ();
	}

	static T Add<T> (string name) where T : Component, new () { return Make (name).AddComponent<T> (); }
}
