// The console host that plays Unity's part: it loads scene 0, reads one command a line from
// standard input, delivers it to the game's scripts and prints the screen on "show".
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main ()
	{
		// Load looks the builder up by index, so registration must come first.
		Scenes.Register ();
		Player.Load (0);
		string line;
		// Ends at end of input or once Application.Quit has set Player.quit.
		while (!Player.quit && (line = Console.ReadLine ()) != null)
			Command (line);
	}

	public static void Command (string line)
	{
		// At most three parts, so "click Controller Rate Dialogue" keeps the label "Rate
		// Dialogue"; an empty line yields a null verb and the help text.
		string[] w = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string verb = w.FirstOrDefault ();
		GameObject g;
		// LEvelController gets "ButtonClick", any other script "onButtonPress". With no active
		// holder for the named script, the chain falls through to the help text.
		if (verb == "click" && w.Length == 3 && (g = Holder (w[1])) != null)
			g.SendMessage (w[1] == "LEvelController" ? "ButtonClick" : "onButtonPress", w[2]);
		else if (verb == "finish" && (g = Holder ("GamePlayController")) != null)
			g.SendMessage ("OnTriggerEnter", GameObject.FindWithTag ("Finish").GetComponent<Collider> ());
		else if (verb == "break" && (g = Holder ("ChainController")) != null)
			g.SendMessage ("OnJointBreak", 1000f);
		else if (verb == "switch")
			RCC_UIController.ChangeCount++;
		else if (verb == "wait" && w.Length == 2 && float.TryParse (w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			// Runs round(seconds / 0.02) frames, so "wait 0.3" is 15 frames.
			Player.Run (seconds);
			return;
		} else {
			if (verb == "show")
				Show ();
			else
				Console.WriteLine ("commands (in a scene that has what they name): click <Script> <label>, wait <seconds>, finish, break, switch, show");
			return;
		}
		// One frame per delivered command lets newly shown scripts start, due Invokes run and a
		// requested scene load happen before the next line is read.
		Player.Frame ();
	}

	// The active object that holds the named script.
	static GameObject Holder (string script)
	{
		// First active object, in creation order, holding a script whose simple type name matches.
		return Player.objects.Find (g => g.activeSelf && g.GetComponents<MonoBehaviour> ().Any (b => b.GetType ().Name == script));
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevel + ", time scale " + Time.timeScale.ToString (CultureInfo.InvariantCulture) + ", volume " + AudioListener.volume
			+ ", RCC steering wheel " + RCC_Settings.Instance.useSteeringWheelForSteering + ", accelerometer " + RCC_Settings.Instance.useAccelerometerForSteering);
		foreach (GameObject g in Player.objects.Where (g => g.activeSelf)) {
			string line = "  " + g.name, position = g.transform.position.ToString (), rotation = g.transform.rotation.eulerAngles.ToString ();
			// The formatted strings are compared, so a vector within 0.005 of zero on every axis
			// prints as zero and is left out.
			if (position != new Vector3 ().ToString ())
				line += " at " + position;
			if (rotation != new Vector3 ().ToString ())
				line += " turned " + rotation;
			foreach (Component c in g.GetComponents<Component> ()) {
				if (c is Slider s)
					line += " value " + s.value.ToString (CultureInfo.InvariantCulture);
				if (c is Text t)
					line += " text \"" + t.text + "\"";
				if (c is Rigidbody r)
					line += " drag " + r.drag.ToString (CultureInfo.InvariantCulture) + " constraints " + r.constraints;
				// Only disabled scripts are named.
				if (c is Behaviour b && !b.enabled)
					line += " " + c.GetType ().Name + " disabled";
			}
			Console.WriteLine (line);
		}
	}
}
