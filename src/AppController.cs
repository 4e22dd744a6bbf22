using UnityEngine;

/// <summary>
/// The state that the game's scenes share across loads. GoToLevel is the level chosen in the menu,
/// IsNextLevel opens the menu on level selection, isFinished tells that the level was cleared,
/// controlType picks the steering (0 wheel, 1 tilt, 2 buttons), and Go is set while the player
/// may drive.
/// </summary>
public class AppController : MonoBehaviour {

	public static int GoToLevel;
	public static bool IsNextLevel;
	public static bool isFinished;
	public static int controlType;
	public static bool Go;
}
