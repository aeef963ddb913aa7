using UnityEngine;

public class GameManager {

	/// <summary>
	/// Static state is shared across scenes and is not reset by scene loads.
	/// </summary>
	public static bool Paused = false;

	public static int PocketSize = 100; // Items the bandit can carry
	public static int RobbedObjects = 0; // Robbed paintings
	public static int NumberObject = 1;
	public static int ItemsInPocket = 0; // Items in pocket


	public static bool LevelRequireExit;
	public static float LevelTime = 0f; // Seconds left on the level clock
}
