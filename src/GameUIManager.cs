/*
 * Button handlers for the level UI. Leaving, restarting and advancing each start the screen
 * transition, then run the real work half a second later through Invoke, saving the profile first.
 * Restart resets the player, level variables, enemies, exits and collectable items in place
 * instead of reloading the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUIManager : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}

	public void LeaveGame()
	{
        StopSounds ();
        		TransitionManager.Instance.HideCurrent ();
		// Invoke finds the method by its name string, so renaming DoLeaveGame stops this call from
		// reaching it.
		Invoke("DoLeaveGame", 0.5f);
    }

	private void DoLeaveGame()
	{
		GameControl.UpdateProfileAndSave ();
		LoadManager.LoadLevel ("Map");
	}

	public void Restart()
	{
        Invoke("DoTheRestartProcess", 0.5f);
        TransitionManager.Instance.HideCurrent ();
    }

	private void StopSounds(){
		// Stop all sounds:
		AudioManager.Instance.StopSFX ("clock");
		AudioManager.Instance.StopSFX ("sirene");
	}

	public void DoTheRestartProcess(){
		GameControl.UpdateProfileAndSave ();
		UnityAdsManager.LoadAds ();

		StopSounds ();

		GameObject Player= GameObject.Find ("Player");
		Player.GetComponent<PlayerMovement> ().Init ();

		GameObject LevelGroup = GameObject.Find ("Levels");
		LevelGroup.GetComponent<LevelInit> ().InitGameVariables ();

		EnemyBehaviour[] cops = LevelGroup.GetComponentsInChildren<EnemyBehaviour> ();
		foreach (EnemyBehaviour cop in cops) {
			cop.RestartPosition ();
		}

		ExitDoor[] exits = LevelGroup.GetComponentsInChildren<ExitDoor> ();
		foreach (ExitDoor exit in exits) {
			exit.CallPlayer ();
		}

		BlinkItem[] Items = LevelGroup.GetComponentsInChildren<BlinkItem> ();
		foreach (BlinkItem Item in Items) {
			// Shows and re-enables the collider of every BlinkItem found under Levels.
			Item.GetComponent<SpriteRenderer> ().enabled = true;
			Item.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	public void NextLevel(){
        TransitionManager.Instance.HideCurrent ();
		Invoke("DoNextLevel", 0.5f);
	}

	private void DoNextLevel(){
		GameControl.UpdateProfileAndSave ();
		UnityAdsManager.LoadAds ();
		// On the last level, advancing leads back to the map instead.
		if (GameControl.IsLastLevel ()) {
			this.LeaveGame ();
			return;
		}
		GameControl.CurrentLevel++;
		LoadManager.ReloadLevel ();
	}

	public void Continue()
	{
		TransitionManager.Instance.HideCurrent ();
		GameManager.Paused = false;
	}
}
