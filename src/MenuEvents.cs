/*
 * Menu scene controller. It switches the music to the menu track, and its button handlers open
 * TransitionManager panels by name, load the game scene or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuEvents : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		AudioManager.Instance.TheMusicSource.Stop ();
		AudioManager.Instance.TheMusicSource.clip = AudioManager.Instance.LoadSFX ("Audio/FreeSFX/game_face");
		AudioManager.Instance.TheMusicSource.Play ();
		// The first menu visit of a session shows the main menu. Later visits, for example after
		// leaving a level, open the PanelWorld1 panel instead.
		if (GameControl.FirstGame == true) {
			GoToMainMenu ();
			GameControl.FirstGame = false;
		} else {
			OpenPanel ("PanelWorld1");
		}
	}
	
	/* MAIN MENU FUNCTIONS */
	public void GoPlayLevel ()
	{
		LoadManager.LoadLevel ("GameScene");
	}
	
	/// <summary>
	/// The panel name is passed straight to TransitionManager.Open.
	/// </summary>
	public void OpenPanel (string worldName)
	{
		TransitionManager.Instance.Open (worldName);
	}
	
	
	public void GoToMainMenu ()
	{
		OpenPanel ("PanelMainMenu");
	}
	
	public void GoToMap ()
	{
		OpenPanel ("PanelMainMap");
	}
	
	public void GoToCredits ()
	{
		OpenPanel ("Credits");
	}
	
	public void GoToOptions ()
	{
		OpenPanel ("Options");	
	}
	
	public void GoToFacebook ()
	{
	}
	
	public void GoToGooglePlus ()
	{
	}
	
	//Local account conection
	public void PlayWithLocalAccount ()
	{
		GoToMap ();
	}
	
	public void GoExit ()
	{
		Application.Quit ();
	}
	
}
