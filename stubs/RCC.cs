// Stand-ins for the vehicle package's classes (RCC_*) that the scripts call: no vehicle physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {}

public class RCC_Camera : MonoBehaviour {}

public class RCC_Settings {
	public static readonly RCC_Settings Instance = new RCC_Settings ();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}

public class RCC_UIController : MonoBehaviour {
	// Raised by the package's change-car button; CahngeRccControl reads it.
	public static int ChangeCount;
	public static bool ischangeRcc;
}
