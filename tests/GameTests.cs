/*
 * Runs whole scenes of the game through the host and checks what they leave behind. Play's helpers
 * Start, Level and Do drive the scenes, and Until steps Engine.Frame directly. The tests then read
 * scene objects, the static state in GameControl and GameManager, and the logs the stubs keep,
 * such as Analytics.Sent and AudioSource.Played. That state is static and outlives a test, so a
 * test sets what it depends on before starting a scene: a null TheGameContent, FirstGame, a fresh
 * prefs file or a random seed. It also sets Application.QuitRequested back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test for each thing the game does, through the host's scenes.</summary>
public class GameTests
{
	/// <summary>Runs frames until the condition holds, at most the given game time.</summary>
	static bool Until (Func<bool> condition, float seconds = 10)
	{
		// With the default 10 seconds the bound is 10 / 0.02 = 500, so the condition is checked
		// before each of about 500 frames.
		for (int i = 0; i < seconds / 0.02f; i++) {
			if (condition ()) {
				return true;
			}
			Engine.Frame ();
		}
		// This one last check after the final frame lets a condition that first holds on that
		// frame still pass.
		return condition ();
	}

	static GameObject Player { get { return Find ("Player"); } }

	static CharacterState State (string name)
	{
		// CurrentState is the movement's state holder, and its own CurrentState is the
		// CharacterState value in it.
		return Find<CharacterMovement> (name).CurrentState.CurrentState;
	}

	static bool Open (string panel)
	{
		return Find (panel).activeInHierarchy;
	}

	[Fact]
	public void IntroWalksAndGoesToTheMapOrAtOnceOnAClick ()
	{
		// Seeding the stub's generator makes any random picks in the intro repeat from run to run.
		UnityEngine.Random.InitState (3);
		Start ("Intro");
		Transform burglar = Find ("Burglar").transform, title = Find ("Title").transform, guard = Find ("Guard1").transform;
		Assert.True (Played ("Audio/FreeSFX/comedy_jazz_music"));
		Assert.False (guard.GetComponent<SkeletonAnimation> ().enabled);
		Do ("wait 1.1");
		Assert.True (guard.GetComponent<SkeletonAnimation> ().enabled);
		Do ("wait 7.5");
		// Both sides subtract 3, so the second half only checks that the burglar and the title
		// share an x. The first half puts the burglar left of x = 2.
		Assert.True (burglar.position.x < 3 - 1 && burglar.position.x - 3 == title.position.x - 3);
		// The int 6 is compared as a float, so the guard must stand exactly at x = 6.
		Assert.Equal (6, guard.position.x);
		Do ("wait 1");
		Assert.Equal ("idle", burglar.GetComponent<SkeletonAnimation> ().AnimationName);
		float left = burglar.position.x;
		Do ("wait 2");
		Assert.True (burglar.position.x > left && guard.position.x < 6);
		Assert.Equal ("walk2", burglar.GetComponent<SkeletonAnimation> ().AnimationName);
		Assert.True (Until (() => Scene == "Map"));
		// This shows the Map scene was entered within the last 0.2 s of game time, because Until
		// checks the condition every frame.
		Assert.InRange (Time.timeSinceLevelLoad, 0, 0.2f);

		Start ("Intro");
		// NewIntro is switched off before waiting 19.1 s, and the test expects Guard2 to end up
		// flipped.
		Find<NewIntro> ("Intro").enabled = false;
		Do ("wait 19.1");
		Assert.True (Find<SkeletonAnimation> ("Guard2").skeleton.FlipX);
		Start ("Intro");
		// One 0.02 s frame after the click is enough to reach the loading scene.
		Do ("click 10 10", "wait 0.02");
		Assert.Equal ("LoadingScene", Scene);
	}

	[Fact]
	public void EveryLoadPassesTheLoadingSceneAndReloadLoadsTheRunningScene ()
	{
		Level (1);
		LoadManager.ReloadLevel ();
		// A single frame after ReloadLevel already shows LoadingScene.
		Engine.Frame ();
		Assert.Equal ("LoadingScene", Scene);
		var shown = new List<(float fill, string percentage)> ();
		// One sample of the bar and the text is taken per frame until the scene changes.
		while (Scene == "LoadingScene") {
			shown.Add ((Find<Image> ("LoadingBar").fillAmount, Find<Text> ("LoadingPercentage").text));
			Engine.Frame ();
		}
		Assert.Equal ("GameScene", Scene);
		Assert.Equal ((0f, "0"), shown [0]);
		Assert.Equal ((1f, "100"), shown.Last ());
		// Zip pairs each sample with the next one. For example, fills 0, 0.5 and 1 pass, but any
		// repeated fill fails.
		Assert.True (shown.Count > 2 && shown.Zip (shown.Skip (1)).All (p => p.First.fill < p.Second.fill));
	}

	[Fact]
	public void MenusOpenTheirPanelsPlayAndExit ()
	{
		// The second Start("Map") below does not set this flag again and expects PanelWorld1
		// instead of the main menu.
		GameControl.FirstGame = true;
		Start ("Map");
		Do ("wait 0.5");
		Assert.True (Open ("PanelMainMenu"));
		Assert.True (AudioManager.Instance.TheMusicSource.loop && AudioManager.Instance.TheMusicSource.clip.name == "Audio/FreeSFX/game_face");
		Do ("button MenuEvents.GoToCredits", "wait 0.5");
		Assert.True (Open ("Credits") && !Open ("PanelMainMenu"));
		float y = Find ("CreditsText").transform.position.y;
		Do ("wait 1");
		// The credits rise 50 units in one second, compared to one decimal place.
		Assert.Equal (y + 50, Find ("CreditsText").transform.position.y, 1);
		Do ("button MenuEvents.GoToOptions", "wait 0.5");
		Assert.True (Open ("Options") && !Open ("Credits"));
		Do ("button MenuEvents.PlayWithLocalAccount", "wait 0.5");
		Assert.True (Open ("PanelMainMap") && !Open ("Options"));
		Do ("button MenuEvents.GoPlayLevel", "wait 0.5");
		Assert.Equal ("GameScene", Scene);

		Start ("Map");
		Do ("wait 0.5");
		Assert.True (Open ("PanelWorld1") && !Open ("PanelMainMenu"));
		Do ("button MenuEvents.GoExit");
		Assert.True (Application.QuitRequested);
		// The flag is static, so it is cleared here to keep it from reaching later tests.
		Application.QuitRequested = false;
	}

	[Fact]
	public void GameStateIsMadeOnceAndTheProfileIsSavedForANewRun ()
	{
		// A new temporary file per run means the profile starts empty and no other test shares it.
		string prefs = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json");
		// With the content cleared, the first Start builds it. The second Start must keep that
		// same object.
		GameControl.TheGameContent = null;
		GameControl.CurrentLevel = 1;
		Start ("Map", prefs);
		var content = GameControl.TheGameContent;
		Start ("Map", prefs);
		Assert.Same (content, GameControl.TheGameContent);
		Assert.False (GameControl.HasNextUnlocked ());
		GameManager.RobbedObjects = 2;
		// Once level 1 is finished with 2 robbed and saved, level 1 counts its next level as
		// unlocked.
		GameControl.FinishedLevel (2, false);
		GameControl.UpdateProfileAndSave ();
		Assert.True (GameControl.HasNextUnlocked ());
		GameControl.CurrentLevel = 2;
		Assert.False (GameControl.HasNextUnlocked () || GameControl.IsLastLevel ());
		GameControl.CurrentLevel = 3;
		GameControl.FinishedLevel (5, true);
		Assert.True (GameControl.IsLastLevel () && !GameControl.HasNextUnlocked ());

		// Clearing the content again makes this Start read it back from the prefs file. The high
		// scores are expected to come back as 2, 0 and 5 for the three levels.
		GameControl.TheGameContent = null;
		Start ("Map", prefs);
		Assert.Equal (new [] { 2, 0, 5 }, GameControl.TheGameContent ["GoodView"].Select (l => l.HighScore));
		Assert.Equal ((1, 2), (GameControl.ThePlayerProfile.GamesPlayed, GameControl.ThePlayerProfile.ItemsRobbed));
	}

	[Fact]
	public void LevelIsBuiltBakedDarkenedAndStarted ()
	{
		Level (2);
		// The three cells are expected on layers 3, 2 and 1.
		Assert.Equal (new [] { 3, 2, 1 }, new [] { "LevelCell_0_0", "LevelCell_5_5", "LevelCell_5_4" }.Select (c => Find (c).layer));
		Assert.False (Find<SpriteRenderer> ("LevelCell_30_23").enabled);
		Texture2D background = Find<SpriteRenderer> ("BackgroundContainer").sprite.texture;
		// At 32 px a cell, 1280 × 768 gives 40 columns and 24 rows.
		Assert.Equal ((1280, 768), (background.width, background.height));
		// Cell 30_23 holds a 16 px checker of 4 px squares, scaled to 8 px squares, with its tint.
		Color[] cell = background.GetPixels (30 * 32, 0, 32, 32);
		// Pixels are indexed as y * 32 + x. Index 0 and index 7 * 32 + 7 both fall in the first 8
		// px square.
		Assert.Equal (0.6f, cell [0].r, 2);
		Assert.Equal (0.4f, cell [7 * 32 + 7].g, 2);
		// Pixels (8, 0) and (0, 8) lie in the neighbouring squares, which have no red.
		Assert.Equal (0f, cell [8].r, 2);
		Assert.Equal (0f, cell [8 * 32].r, 2);
		// The pixel at x 0, y 767 is the texture's top left.
		Assert.Equal (0.5f, background.GetPixels (0, 767, 1, 1) [0].r, 2);
		// Both the background and the hide spot are tinted to 0.6 red.
		Assert.Equal (0.6f, Find<SpriteRenderer> ("BackgroundContainer").color.r, 3);
		Assert.Equal (0.6f, Find<SpriteRenderer> ("HideSpot").color.r, 3);
		Assert.Equal ((3, 0, false), (GameManager.PocketSize, GameManager.RobbedObjects, GameManager.Paused));
		Assert.True (Played ("Audio/FreeSFX/escape"));
		Assert.Contains ("LevelStart level=2, world=GoodView", Analytics.Sent);

		GameControl.TheGameContent = null;
		Start ("GameScene");
		Assert.Equal (3, GameControl.CurrentLevel);
		Assert.NotNull (Find ("GoodView_Level3"));
	}

	[Fact]
	public void PlayerWalksTurnsJumpsFallsBouncesWrapsAndJumpsOut ()
	{
		Level (1);
		Player.GetComponent<PlayerMovement> ().GodMode = true;
		// Screen x 100 of the stub's 800 px width is on the far left, so the player walks left.
		Do ("hold mouse 100 300", "wait 0.3");
		Assert.True (Player.transform.position.x < -12.5 && State ("Player") == CharacterState.WALKING);
		Assert.True (Played ("Audio/242737__sfxcreator__tap"));
		Do ("release", "hold left");
		var states = new HashSet<CharacterState> ();
		bool wrapped = false;
		float squash = 1;
		Assert.True (Until (() => {
			// Passing x = 15 after walking left shows the player came back in on the right side.
			wrapped |= Player.transform.position.x > 15;
			states.Add (State ("Player"));
			squash = Math.Min (squash, Find ("Trampoline").transform.localScale.y);
			return wrapped && State ("Player") == CharacterState.IDLE && states.Contains (CharacterState.GOING_UP) && Player.transform.position.x < 5;
		}));
		// Every value of CharacterState must be seen at least once during the run.
		Assert.Equal (Enum.GetValues<CharacterState> ().Length, states.Count);
		// The trampoline must squash below 0.6 of its height.
		Assert.True (squash < 0.6f && Played ("Audio/140867__sfxartist__boing"));
		Assert.Equal (1, GameControl.ThePlayerProfile.JumpsPerformed);
		// It jumped out left onto the floor it came from and stopped at the wall, turned.
		Assert.InRange (Player.transform.position.x, 3.5f, 4.5f);
		Assert.InRange (Player.transform.position.y, -5.2f, -5);
		Assert.Equal (1, Player.GetComponent<PlayerMovement> ().Direction);
	}

	[Fact]
	public void LootIsPocketedAndCountedAtTheExitAndTheThreeStarScoreWins ()
	{
		Level (3);
		Player.GetComponent<PlayerMovement> ().GodMode = true;
		// Walking right for 0.9 s fills the pocket at its size of 3.
		Do ("hold right", "wait 0.9", "release");
		Assert.Equal (3, GameManager.ItemsInPocket);
		var loot = Engine.SceneObjects.Where (o => o.name == "Loot" && o.transform.position.y == -4.5f).ToList ();
		// Of the four loot items on that floor, only the last stays visible and collidable,
		// because the pocket was already full when it was reached.
		Assert.Equal (new [] { false, false, false, true }, loot.Select (l => l.GetComponent<SpriteRenderer> ().enabled && l.GetComponent<BoxCollider2D> ().enabled));
		Do ("hold left", "wait 1");
		// Walking back for 1 s empties the pocket into RobbedObjects and the high score. Level 3
		// still goes on after 3 robbed items.
		Assert.Equal ((0, 3, 3, false), (GameManager.ItemsInPocket, GameManager.RobbedObjects, GameControl.CurrentLevelObject.HighScore, GameManager.Paused));

		Level (1);
		Do ("hold right", "wait 0.9", "release", "hold left");
		// On level 1, three robbed items end the level within 2 s.
		Assert.True (Until (() => GameManager.Paused, 2));
		Assert.Equal (3, GameManager.RobbedObjects);
		Do ("wait 0.5");
		Assert.True (Open ("PanelWin"));
		Assert.Contains (Analytics.Sent, e => e.StartsWith ("Win "));
		Assert.Contains ("GoodView_Level1", File.ReadAllText (PlayerPrefs.FilePath));
		// All six renderers under LevelItemsInfo are expected fully opaque.
		Assert.Equal (new [] { 1f, 1f, 1f, 1f, 1f, 1f }, Find ("LevelItemsInfo").GetComponentsInChildren<CanvasRenderer> ().Select (r => r.alpha));
	}

	[Fact]
	public void CopsLeaveTheShaftAtTheChosenExitAndBustTheUnhiddenPlayer ()
	{
		Level (1, seed: 7);
		Player.GetComponent<PlayerMovement> ().GodMode = true;
		EnemyBehaviour cop = Find<EnemyBehaviour> ("Cop");
		CharacterState last = cop.CurrentState.CurrentState;
		// The loop keeps the previous frame's state, so it stops on the frame where GOING_UP turns
		// into JUMPING, with up to 30 s allowed.
		Assert.True (Until (() => {
			bool left = last == CharacterState.GOING_UP && cop.CurrentState.CurrentState == CharacterState.JUMPING;
			last = cop.CurrentState.CurrentState;
			return left;
		}, 30));
		// Two exits a floor, counted from the bottom: exit k leaves at floor (k + 1) / 2.
		Assert.InRange (cop.SelectedExit, 1, Find<TrampolineCountExits> ("Trampoline").NumberOfExits);
		// Integer division pairs the exits. Exit 3 gives floor (3 + 1) / 2 = 2, so y = -5 + 6 * 1
		// = 1. The value is compared at whole-number precision.
		Assert.Equal (-5 + 6 * ((cop.SelectedExit + 1) / 2 - 1), cop.transform.position.y, 0);

		Level (1);
		Find ("Cop").transform.position = Player.transform.position;
		Do ("wait 0.1");
		Assert.True (GameManager.Paused && Open ("PanelLose"));
		Assert.True (Played ("Audio/FreeSFX/human_face_punch"));
		Assert.Contains (Analytics.Sent, e => e.StartsWith ("Busted "));

		Level (1);
		Player.transform.position = Find ("HideSpot").transform.position;
		Find ("Cop").transform.position = Player.transform.position;
		Do ("wait 0.1");
		// A player on the hide spot is not busted by the cop, but is busted by the detective.
		Assert.False (GameManager.Paused);
		Find ("Detective").transform.position = Player.transform.position;
		Do ("wait 0.1");
		Assert.True (GameManager.Paused);

		Level (1);
		Player.GetComponent<PlayerMovement> ().GodMode = true;
		Find ("Detective").transform.position = Player.transform.position;
		Do ("wait 0.1");
		// With GodMode on, the detective does not bust the player. This is why the earlier cases
		// set GodMode before moving.
		Assert.False (GameManager.Paused);
	}

	[Fact]
	public void ClockTicksLouderFromThirtySecondsAndBustsAtZero ()
	{
		Level (1);
		Player.GetComponent<PlayerMovement> ().GodMode = true;
		Image clock = Find<Image> ("Clock");
		Assert.True (Until (() => GameManager.LevelTime < 60, 61));
		// At 60 s left of a 120 s level, the clock is half full.
		Assert.Equal (0.5f, clock.fillAmount, 2);
		Assert.False (Played ("Audio/FreeSFX/mantle_clock_heavy_low_tick_tock"));
		Assert.True (Until (() => GameManager.LevelTime < 30, 31));
		AudioSource ticking = AudioManager.Instance.AdditionalSFXChannels ["clock"];
		// Ticking starts on the "clock" channel once under 30 s.
		Assert.Contains (AudioSource.Played, p => p.source == ticking && p.clip.name == "Audio/FreeSFX/mantle_clock_heavy_low_tick_tock");
		Assert.True (Until (() => GameManager.LevelTime < 15, 16));
		// With 15 s left, the ticking volume is 0.5, compared to one decimal place.
		Assert.Equal (0.5f, ticking.volume, 1);
		Assert.True (Until (() => GameManager.Paused, 16));
		Assert.Equal (0, clock.fillAmount);
		// At zero, the clock is empty, the last action on the ticking channel is a stop, and the
		// alarm plays on the "sirene" channel.
		Assert.Equal ("stop", AudioSource.Played.Last (p => p.source == ticking).action);
		Assert.Contains (AudioSource.Played, p => p.source == AudioManager.Instance.AdditionalSFXChannels ["sirene"] && p.clip.name == "Audio/FreeSFX/burglar_alarm_going_off");
		Do ("wait 0.5");
		Assert.True (Open ("PanelLose"));
	}

	[Fact]
	public void PauseContinueRestartNextLevelAndBustedNext ()
	{
		Level (1);
		// Escape is held for 0.1 s, and the pause panel is checked 0.4 s after release.
		Do ("hold escape", "wait 0.1", "release", "wait 0.4");
		Assert.True (GameManager.Paused && Open ("PanelPause"));
		Do ("button GameUIManager.Continue", "wait 0.5");
		Assert.False (GameManager.Paused || Open ("PanelPause"));

		Player.GetComponent<PlayerMovement> ().GodMode = true;
		Do ("hold right", "wait 0.9", "release");
		Assert.Equal (3, GameManager.ItemsInPocket);
		// Output collects what the restart writes to the console, so the ads log line can be
		// checked.
		string output = Output (() => Do ("button GameUIManager.Restart", "wait 0.52"));
		Assert.Contains ("UnityAdsManager.LoadAds", output);
		// Restart puts back the pocket, the player's start x, the full 120 s, the cop's place and
		// every loot item.
		Assert.Equal ((0, -11.5f), (GameManager.ItemsInPocket, Player.transform.position.x));
		Assert.InRange (GameManager.LevelTime, 119.9f, 120);
		Assert.InRange (Find ("Cop").transform.position.x, -7.6f, -7.3f);
		Assert.All (Engine.SceneObjects.Where (o => o.name == "Loot"), l => Assert.True (l.GetComponent<SpriteRenderer> ().enabled));

		Player.GetComponent<PlayerMovement> ().GodMode = false;
		Find ("Cop").transform.position = Player.transform.position;
		Do ("wait 0.5");
		// Without level 2 unlocked, the Next button stays off on the lose panel.
		Assert.False (Find<Image> ("Next").enabled);
		Level (1);
		// Finishing level 1 unlocks the next level, so Next shows on the following bust.
		GameControl.FinishedLevel (1, false);
		Find ("Cop").transform.position = Player.transform.position;
		Do ("wait 0.5");
		Assert.True (Open ("PanelLose") && Find<Image> ("Next").enabled);
		Do ("button GameUIManager.NextLevel");
		// NextLevel passes through loading, so up to 2 s is allowed to reach level 2.
		Assert.True (Until (() => Scene == "GameScene" && Engine.SceneObjects.Any (o => o.name == "GoodView_Level2"), 2));

		Level (3);
		// From level 3, NextLevel leads to the Map, and the profile file holds GamesPlayed.
		Do ("button GameUIManager.NextLevel", "wait 1.2");
		Assert.Equal ("Map", Scene);
		Assert.Contains ("GamesPlayed", File.ReadAllText (PlayerPrefs.FilePath));
	}

	[Fact]
	public void DoorsOpenCloseKnockDownOpenOnTheTriggerAndTheExitSpawns ()
	{
		Level (1);
		Assert.Equal (Find ("Exit").transform.position.x, Player.transform.position.x);
		Player.GetComponent<PlayerMovement> ().GodMode = true;
		OpenAndCloseDoor timed = Find<OpenAndCloseDoor> ("TimedDoor");
		// The timed door opens between 2 and 2.1 s.
		Assert.True (Until (() => timed.IsOpen));
		Assert.InRange (Time.timeSinceLevelLoad, 2, 2.1f);
		Assert.True (Until (timed.IsKnockingOff));
		float x = timed.transform.position.x;
		Player.transform.position = new Vector3 (x, 1);
		Do ("hold right", "wait 0.1");
		// While the door is knocking down, holding right leaves the player at the door's x and
		// idle.
		Assert.Equal ((x, CharacterState.IDLE), (Player.transform.position.x, State ("Player")));
		Do ("release");
		Assert.True (Until (() => Time.timeSinceLevelLoad > 5));
		// At 5 s, the door is shrunk to zero width, the border is at width 3 and the slider sits
		// at -0.2.
		Assert.Equal ((0f, 3f), (timed.transform.localScale.x, Find ("DoorBorder").transform.localScale.x));
		Assert.Equal (-0.2f, Find ("DoorSlider").transform.localPosition.x, 3);
		Assert.True (timed.IsKnockingOff ());
		Assert.True (Until (() => !timed.IsOpen));
		// It closes between 7 and 7.1 s and stops knocking 0.5 s after that.
		Assert.InRange (Time.timeSinceLevelLoad, 7, 7.1f);
		Assert.True (timed.IsKnockingOff ());
		Do ("wait 0.5");
		Assert.False (timed.IsKnockingOff ());

		BasicDoor door = Find<BasicDoor> ("Door");
		Assert.False (door.IsOpen);
		Player.transform.position = Find ("DoorTrigger").transform.position;
		// One frame on the trigger opens the door.
		Do ("wait 0.02");
		Assert.True (door.IsOpen);
	}

	[Fact]
	public void AudioPlaysOnNamedChannelsCachesClipsAndWarnsOfMissingOnes ()
	{
		Start ("Map");
		AudioManager audio = AudioManager.Instance;
		audio.PlaySFX ("Audio/FreeSFX/escape", "door");
		audio.StopSFX ("door");
		Assert.Equal (new [] { "one shot", "stop" }, AudioSource.Played.Where (p => p.source == audio.GetAudioChannel ("door")).Select (p => p.action));
		// Loading the same path twice returns the same clip object.
		Assert.Same (audio.LoadSFX ("Audio/FreeSFX/escape"), audio.LoadSFX ("Audio/FreeSFX/escape"));
		int played = AudioSource.Played.Count;
		string output = Output (() => audio.PlaySFX ("Audio/missing"));
		Assert.Contains ("Invalid SFX Audio Clip. Audio/missing", output);
		// A missing clip writes a warning and records no play.
		Assert.Equal (played, AudioSource.Played.Count);
	}

	[Fact]
	public void EffectsBlinkTurnFitTheCameraCountFramesAndShowMessages ()
	{
		Level (1);
		Do ("wait 1.1");
		GameObject turning = Engine.SceneObjects.First (o => o.GetComponent<AutoRotate> () != null);
		// AutoRotate turns 180° a second, so after about 1.1 s z is about 198, still below the 360
		// wrap.
		Assert.Equal (180 * Time.timeSinceLevelLoad, turning.transform.eulerAngles.z, 1);
		BlinkItem loot = Find<BlinkItem> ("Loot");
		float phase = loot.InternalValue;
		Do ("wait 0.1");
		Assert.NotEqual (phase, loot.InternalValue);
		// The colour's red is the blink value clamped to 0.8–1.
		Assert.Equal (Mathf.Clamp (loot.InternalValue, 0.8f, 1), loot.GetComponent<SpriteRenderer> ().color.r);
		Assert.InRange (loot.transform.localScale.x, 1, 1.15f);
		Assert.Equal (15, Find<Camera> ("Main Camera").orthographicSize);
		// At 0.02 s a frame, one second is 50 frames, and 49 is also allowed.
		Assert.Matches ("^FPS: (49|50)$", Find<Text> ("FPS").text);
		Do ("button MessageMessager.ShowMessage Hello", "wait 1");
		Assert.True (Open ("Message") && Find<Text> ("Message").text == "Hello");
		Do ("wait 1.5");
		// The message hides within 2.5 s of being shown.
		Assert.False (Open ("Message"));
	}
}
