/*
 * Loads scenes through an intermediate loading scene. LoadLevel stores the target name and opens
 * that scene, which then calls LoadNextLevel to start the asynchronous load; Operation is null
 * until that call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadManager {

	private static readonly string LoadSceneName = "LoadingScene";
	public static AsyncOperation Operation { get; private set; }

	private static string NextLevel;

	public static void LoadLevel (string nextLevel) {
		NextLevel = nextLevel;
		SceneManager.LoadScene(LoadSceneName);
	}

	public static void ReloadLevel () {
		LoadLevel(SceneManager.GetActiveScene().name);
	}

	public static void LoadNextLevel()
	{
		Operation = SceneManager.LoadSceneAsync(NextLevel);
	}
}
