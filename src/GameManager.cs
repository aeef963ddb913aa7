using UnityEngine;

public class GameManager {

	/// <summary>
	/// Static state is shared across scenes and is not reset by scene loads.
	/// </summary>
	public static bool Paused = false;

	public static int PocketSize = 100; // Cash capacity of bandit 
	public static int RobbedObjects = 0; // Robbed paintings
	public static int NumberObject = 1;
	public static int ItemsInPocket = 0; // Items in pocket


	public static bool LevelRequireExit;
	public static float LevelTime = 0f; // Time since the LevelTime started
}
