/*
 * Player character on top of CharacterMovement. Movement intent comes from InputManager. After
 * each state step the player checks for enemies, picks up items into a limited pocket, and
 * delivers them at the exit. Update counts down the level clock and handles the pause key.
 * GameManager's static counters are shared with the HUD and LevelInit. The player wins at
 * ThreeStarScore delivered items, and loses when caught or when time runs out.
 */
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : CharacterMovement
{
	private int MaskRobObjects;
	private int MaskEnemies;
	private int MaskExit;
	public Image ClockImage;
	public bool GodMode;
	private float LastStepPlay;
	
	protected override void Start ()
	{
		base.Start ();
		// Each layer name becomes a one-bit mask for the overlap queries below.
		MaskRobObjects = 1 << LayerMask.NameToLayer ("Stuff");
		MaskEnemies = 1 << LayerMask.NameToLayer ("Opponent");
		MaskExit = 1 << LayerMask.NameToLayer ("Exit");
	}

	private void FinishLevelIfPossible ()
	{
		// Any new best is recorded before the win check, so a high score is saved even without
		// winning.
		if (GameControl.CurrentLevelObject.HighScore < GameManager.RobbedObjects) {
			GameControl.FinishedLevel (GameManager.RobbedObjects, false);
		}
		if (GameManager.RobbedObjects >= GameControl.CurrentLevelObject.ThreeStarScore) {
			GameManager.Paused = true;

			string levelEvent = "Win";
			Dictionary<string, object> parameters = new Dictionary<string, System.Object> ();
			parameters.Add ("time", GameManager.LevelTime);
			parameters.Add ("level", GameControl.CurrentLevel);
			parameters.Add ("world", GameControl.CurrentWorld);
			Analytics.CustomEvent (levelEvent, parameters);
			PlayerPrefs.Save();

			TransitionManager.Instance.Open ("PanelWin");
		}
	}
	
	private void CheckLevelEnd ()
	{
		Vector2 mycenter = transform.position;
		mycenter.y++;
		Collider2D[] colliders = Physics2D.OverlapCircleAll (mycenter, 0.5f, MaskExit);
		// Items are delivered only with something in the pocket; for example, 2 delivered and 3
		// pocketed become 5 delivered and 0 pocketed.
		if (colliders.Length > 0 && GameManager.ItemsInPocket > 0) {
			GameManager.RobbedObjects += GameManager.ItemsInPocket;
			GameManager.ItemsInPocket = 0;
			AudioManager.Instance.PlaySFX ("Audio/FreeSFX/short_junk_crash");
			FinishLevelIfPossible ();
		}
	}

	protected override void BounceAndGoUp (Collider2D collider)
	{
		AudioManager.Instance.PlaySFX ("Audio/140867__sfxartist__boing");
		base.BounceAndGoUp (collider);
		GameControl.ThePlayerProfile.JumpsPerformed++;
	}
	
	private void RobObjects ()
	{
		Vector2 mycenter = transform.position;
		mycenter.y++;
		// The probe is centred one unit above the player's position.
		Collider2D[] colliders = Physics2D.OverlapCircleAll (mycenter, 0.6f, MaskRobObjects);
		foreach (Collider2D collider in colliders) {
			// Items beyond the free pocket space stay in place; a picked item loses its renderer
			// and collider, so it is never picked again.
			if (GameManager.PocketSize > GameManager.ItemsInPocket) {
				AudioManager.Instance.PlaySFX ("Audio/FreeSFX/antique_cash_register_punching_single_key");
				GameManager.ItemsInPocket++;
				collider.GetComponent<SpriteRenderer> ().enabled = false;
				collider.GetComponent<BoxCollider2D> ().enabled = false;
				if (GameManager.LevelRequireExit == false) {
					FinishLevelIfPossible ();
				}
			}
		}
	}
	
	private void CheckDeath ()
	{
		if (GodMode) {
			return;
		}
		Vector2 mycenter = transform.position;
		mycenter.y += 0.5f;
		Collider2D[] colliders = Physics2D.OverlapCircleAll (mycenter, 0.25f, MaskEnemies);
		foreach (Collider2D collider in colliders) {
			// A visible player is caught by any enemy. A hidden player is caught only by the
			// object named Detective. The break keeps Busted to a single call per check.
			if (IsHidden () == false) {
				AudioManager.Instance.PlaySFX ("Audio/FreeSFX/human_face_punch");
				Busted ();
				break;
			} else if (collider.gameObject.name.Equals ("Detective")) {
				AudioManager.Instance.PlaySFX ("Audio/FreeSFX/human_face_punch");
				Busted ();
				break;
			}
		}
	}

	private void Busted ()
	{
		string levelEvent = "Busted";
		Dictionary<string, object> parameters = new Dictionary<string, System.Object> ();
		parameters.Add ("time", GameManager.LevelTime);
		parameters.Add ("level", GameControl.CurrentLevel);
		parameters.Add ("world", GameControl.CurrentWorld);
		Analytics.CustomEvent (levelEvent, parameters);

		// Pausing stops Update, so the timer and Busted are not repeated.
		GameManager.Paused = true;
		TransitionManager.Instance.Open ("PanelLose");
		PlayerPrefs.Save();
	}

	public bool IsHidden ()
	{
		// Hiding means a HideSpot under a point half a unit above the player.
		return checkBottomCollisionWithLayer ("HideSpot", transform.position + new Vector3 (0, 0.5f));
	}

	protected override void ProcessPreState ()
	{
	
	}

	protected override void ProcessPostState ()
	{
		// Idle checks only for death, walking checks everything plus footsteps, and going down
		// skips the death check.
		if (CurrentState.CurrentState == CharacterState.IDLE) {
			CheckDeath ();
		} else if (CurrentState.CurrentState == CharacterState.WALKING) {
			CheckDeath ();
			RobObjects ();
			CheckLevelEnd ();
			// A footstep sound plays at most once every 0.25 seconds.
			if (LastStepPlay + 0.25f < Time.timeSinceLevelLoad) {
				AudioManager.Instance.PlaySFX ("Audio/242737__sfxcreator__tap");
				LastStepPlay = Time.timeSinceLevelLoad;
			}
		} else if (CurrentState.CurrentState == CharacterState.GOING_DOWN) {
			RobObjects ();
			CheckLevelEnd ();
		}
	}

	protected override bool WantToMoveLeft ()
	{
		return InputManager.IsPressingLeft ();
	}
	
	protected override bool WantToMoveRight ()
	{
		return InputManager.IsPressingRight ();
	}

	private void UpdateGameTime (float time)
	{
		float MAXTIME = 120f;
		// For example, 60 seconds left fills half the clock image.
		float ratio = time / MAXTIME;
		ClockImage.fillAmount = ratio;
	}

	private void UpdateGameTime ()
	{
		GameManager.LevelTime -= Time.deltaTime;
		const float LOSEWARNINGTIME = 30f;
		if (GameManager.LevelTime < LOSEWARNINGTIME) {
			// This is true only on the frame the timer crosses 30 seconds, so the clock sound
			// starts once.
			if ((GameManager.LevelTime + Time.deltaTime) >= LOSEWARNINGTIME) {
				AudioManager.Instance.PlaySFX ("Audio/FreeSFX/mantle_clock_heavy_low_tick_tock", "clock");
			}
			// The clock gets louder as time runs out: 0.5 at 15 seconds left and 1 at zero.
			float clockVolume = 1 - GameManager.LevelTime / LOSEWARNINGTIME;
			AudioManager.Instance.AdditionalSFXChannels ["clock"].volume = clockVolume;
		}
		if (GameManager.LevelTime <= 0) {
			UpdateGameTime (0);
			AudioManager.Instance.StopSFX ("clock");
			AudioManager.Instance.PlaySFX ("Audio/FreeSFX/burglar_alarm_going_off", "sirene");
			Busted ();
		} else {
			UpdateGameTime (GameManager.LevelTime);
		}
	}

	private void Update ()
	{
		if(GameManager.Paused)
		{
			return;
		}
		UpdateGameTime ();
		if (Input.GetKey (KeyCode.Escape)) {
			PlayerPrefs.Save ();
			GameManager.Paused = true;
			TransitionManager.Instance.Open ("PanelPause");
		}
	}
}
