/*
 * Activates the selected vehicle at the start point for the current level when the scene starts,
 * and shows that level's object from levelNumber.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public GameObject[] vehicle;
	public GameObject[] startPoint;
	public GameObject[] levelNumber;
	// Use this for initialization
	void Start () {

		// GoToLevel and Carselection.count index the arrays directly, so both must stay within the
		// array lengths set in the inspector.
		levelNumber [AppController.GoToLevel].SetActive (true);

		// Levels map to three start points: levels 0, 2, 7 and 9 use the first, levels 1, 3 and 6
		// the second, and levels 4, 5 and 8 the third. Any other level leaves the vehicle
		// inactive.
		if (AppController.GoToLevel == 0 || AppController.GoToLevel == 2 || AppController.GoToLevel == 7 ||AppController.GoToLevel == 9) {
			vehicle [Carselection.count].SetActive (true);
			vehicle [Carselection.count].transform.position = startPoint [0].transform.position;
			vehicle [Carselection.count].transform.rotation = startPoint [0].transform.rotation;

		}
		else if(AppController.GoToLevel == 1 || AppController.GoToLevel == 3 || AppController.GoToLevel == 6){
			vehicle [Carselection.count].SetActive (true);
			vehicle [Carselection.count].transform.position = startPoint [1].transform.position;
			vehicle [Carselection.count].transform.rotation = startPoint [1].transform.rotation;
		}else if(AppController.GoToLevel == 4 || AppController.GoToLevel == 5 || AppController.GoToLevel == 8){
			vehicle [Carselection.count].SetActive (true);
			vehicle [Carselection.count].transform.position = startPoint [2].transform.position;
			vehicle [Carselection.count].transform.rotation = startPoint [2].transform.rotation;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
