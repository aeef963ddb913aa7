// The start: does what Unity's player does for the game's scripts and no more. It registers the
// scenes (built in code with the objects a scene file would hold) and the level prefabs (built from
// the text maps in levels/), loads Intro, runs frames and reads typed commands from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Setup fills the shared tables once; Main then loads Intro and reads commands, and game time
/// moves only through the frame Main runs first and the frames that Run's wait and click commands
/// run.
/// </summary>
public static class Program
{
	/// <summary>
	/// Each path is registered as an empty AudioClip named after its path, so the sounds line of
	/// ShowGame prints these paths.
	/// </summary>
	static readonly string[] Clips = {
		"Audio/FreeSFX/comedy_jazz_music", "Audio/FreeSFX/game_face", "Audio/FreeSFX/escape",
		"Audio/FreeSFX/short_junk_crash", "Audio/FreeSFX/antique_cash_register_punching_single_key",
		"Audio/FreeSFX/human_face_punch", "Audio/FreeSFX/mantle_clock_heavy_low_tick_tock",
		"Audio/FreeSFX/burglar_alarm_going_off", "Audio/140867__sfxartist__boing", "Audio/242737__sfxcreator__tap"
	};
	/// <summary>
	/// Set by the first Setup; a later call only points PlayerPrefs at another file.
	/// </summary>
	static bool ready;

	public static void Main ()
	{
		Setup (Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.json");
		SceneManager.LoadScene ("Intro");
		Engine.Frame ();
		string line;
		// Reading stops on a quit request, at the end of input, or on a line that is exactly quit
		// once trimmed; quit followed by more words goes to Run and is reported as unknown.
		while (!Application.QuitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Run (line);
		}
	}

	/// <summary>The project settings, the assets and the scenes; then PlayerPrefs are read from prefsFile.</summary>
	public static void Setup (string prefsFile)
	{
		// Set before the ready check: setting FilePath drops the cached values, so a repeated
		// Setup reads the new file on first use without registering the assets again.
		PlayerPrefs.FilePath = prefsFile;
		if (ready) {
			return;
		}
		ready = true;
		// Box and BuildLevel look layers up by these names, so any layer name used there has to be
		// in this list.
		LayerMask.SetNames ("Default", "Background", "Ground", "Wall", "Trampoline", "KnockDown", "Stuff", "Opponent", "Exit", "HideSpot");
		foreach (string path in Clips) {
			Resources.Add (path, new AudioClip { name = path });
		}
		Spine.AnimationState.Define ("pull", 2, (0.4f, "Move Start"), (1.6f, "Move End"));
		foreach (string animation in new [] { "idle", "walk2", "walk", "jump", "jump2", "falling" }) {
			Spine.AnimationState.Define (animation, 1);
		}
		foreach (string map in Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "levels"), "*.txt")) {
			string name = Path.GetFileNameWithoutExtension (map);
			Resources.Add ("Levels/" + name, BuildLevel (name, File.ReadAllLines (map).Where (l => !l.StartsWith (";")).ToArray ()));
		}
		// Each builder only creates objects; Engine.Switch calls it when that scene is switched to
		// and then wakes the new active objects.
		Engine.RegisterScene ("Intro", BuildIntro);
		Engine.RegisterScene ("Map", BuildMap);
		Engine.RegisterScene ("LoadingScene", BuildLoadingScene);
		Engine.RegisterScene ("GameScene", BuildGameScene);
	}

	/// <summary>
	/// The parent is set while the new object is still at the origin, so the position given next is
	/// relative to the parent; with no parent, x and y are world coordinates, and CreditsText at
	/// (0, -300) under Credits sits 300 units below that panel.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x, float y, params Type[] components)
	{
		GameObject made = new GameObject (name, components);
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3 (x, y);
		return made;
	}

	/// <summary>
	/// Panels start inactive, so their PanelAnimation does not wake with the scene; its Awake,
	/// which records the full scale, runs when SetActive first turns the panel on.
	/// </summary>
	static GameObject Panel (string name, GameObject parent)
	{
		GameObject panel = Make (name, parent, 0, 0, typeof(PanelAnimation));
		panel.SetActive (false);
		return panel;
	}

	/// <summary>A box standing on the object's position, w wide and h high.</summary>
	static GameObject Box (GameObject owner, float w, float h, string layer)
	{
		BoxCollider2D box = owner.GetComponent<BoxCollider2D> ();
		box.size = new Vector2 (w, h);
		box.offset = new Vector2 (0, h / 2);
		owner.layer = LayerMask.NameToLayer (layer);
		return owner;
	}

	static void BuildIntro ()
	{
		GameObject intro = Make ("Intro", null, 0, 0, typeof(NewIntro));
		intro.GetComponent<NewIntro> ().BurglarCharacter = Make ("Burglar", null, 3, -2, typeof(SkeletonAnimation));
		intro.GetComponent<NewIntro> ().Title = Make ("Title", null, 3, 3, typeof(Text));
		for (int i = 1; i <= 2; i++) {
			// Guard1 stands at x = 6 and Guard2 at x = 8, both at the burglar's y = -2, already
			// walking.
			Make ("Guard" + i, null, 4 + 2 * i, -2, typeof(IntroEnemyMovement), typeof(SkeletonAnimation), typeof(MeshRenderer)).GetComponent<SkeletonAnimation> ().AnimationName = "walk";
		}
	}

	static void BuildMap ()
	{
		Make ("GameControl", null, 0, 0, typeof(GameControl));
		GameObject canvas = Make ("Canvas", null, 0, 0, typeof(TransitionManager));
		foreach (string panel in new [] { "PanelMainMenu", "PanelWorld1", "PanelMainMap", "Options" }) {
			Panel (panel, canvas);
		}
		// The Credits panel is made inside this call, with the scrolling text as its child 300
		// units below it.
		Make ("CreditsText", Panel ("Credits", canvas), 0, -300, typeof(RectTransform), typeof(Text), typeof(ScrollCredits));
		Make ("MenuEvents", null, 0, 0, typeof(MenuEvents));
	}

	static void BuildLoadingScene ()
	{
		Make ("Loading", null, 0, 0, typeof(LoadingSceneBehaviour));
		Make ("LoadingBar", null, 0, 0, typeof(Image), typeof(FillPercentageLoad));
		Make ("LoadingPercentage", null, 0, 0, typeof(Text), typeof(ShowPercentageLoad));
	}

	static void BuildGameScene ()
	{
		GameObject camera = Make ("Main Camera", null, 0, 0, typeof(Camera), typeof(CalibrateCamera));
		camera.transform.position = new Vector3 (0, 0, -10);
		// The marks sit on the outer corners of the level grid: cells are one unit wide with
		// centres from x = -19.5 to 19.5 and y = 11.5 to -11.5, so the edges are at x = ±20 and y
		// = ±12.
		camera.GetComponent<CalibrateCamera> ().Mark1 = Make ("Mark1", null, -20, 12, typeof(BoxCollider));
		camera.GetComponent<CalibrateCamera> ().Mark2 = Make ("Mark2", null, 20, -12, typeof(BoxCollider));
		Make ("BackgroundContainer", null, 0, 0, typeof(SpriteRenderer));
		GameObject hud = Make ("HUD", null, 0, 0);
		// The player's collider is 0.8 wide and 1.8 high, standing on its position.
		GameObject player = Box (Make ("Player", null, 0, 0, typeof(PlayerMovement), typeof(BoxCollider2D)), 0.8f, 1.8f, "Default");
		Make ("PlayerSkeleton", player, 0, 0, typeof(SkeletonAnimation));
		player.GetComponent<PlayerMovement> ().ClockImage = Make ("Clock", hud, 0, 0, typeof(Image)).GetComponent<Image> ();
		Make ("Levels", null, 0, 0, typeof(LevelInit));
		Make ("FPS", hud, 0, 0, typeof(Text), typeof(CountFPS));
		GameObject items = Make ("LevelItemsInfo", hud, 0, 0, typeof(LevelItemsInfo), typeof(GridLayoutGroup));
		// Twice the highest three-star score that GameControl lists (5): star marks, then boxes.
		for (int i = 0; i < 10; i++) {
			Make ("Item" + i, items, 0, 0, typeof(CanvasRenderer));
		}
		// Message has its own PanelAnimation but starts active, unlike the panels; ShowGame leaves
		// it out of the open panels.
		Make ("Message", hud, 0, 0, typeof(Text), typeof(MessageMessager), typeof(PanelAnimation)).GetComponent<MessageMessager> ().ScreenTime = 2;
		GameObject transitions = Make ("TransitionManager", null, 0, 0, typeof(TransitionManager));
		Panel ("PanelWin", transitions);
		// The Next button is a child of PanelLose, so it stays hidden until that panel opens.
		Make ("Next", Panel ("PanelLose", transitions), 0, 0, typeof(Image), typeof(ButtonNextOnBusted));
		Panel ("PanelPause", transitions);
		Make ("GameUIManager", null, 0, 0, typeof(GameUIManager));
	}

	/// <summary>
	/// Pixel i of the texture is handed to the function as x = i % size, y = i / size; with size
	/// 32, i = 35 gives (3, 1). Pixels per unit equals size, so each sprite is one world unit
	/// square.
	/// </summary>
	static Sprite Placeholder (string name, int size, Func<int, int, Color> pixel)
	{
		Texture2D texture = new Texture2D (size, size);
		texture.SetPixels (Enumerable.Range (0, size * size).Select (i => pixel (i % size, i / size)).ToArray ());
		Sprite sprite = Sprite.Create (texture, new Rect (0, 0, size, size), new Vector2 (0.5f, 0.5f), size);
		sprite.name = name;
		return sprite;
	}

	/// <summary>A level prefab: cell (i, j) of the map at x = i - 19.5, y = 11.5 - j, with what stands on it.</summary>
	static GameObject BuildLevel (string name, string[] map)
	{
		Color white = new Color (1, 1, 1);
		var sprites = new Dictionary<char, (Sprite sprite, Color tint)> {
			['#'] = (Placeholder ("Wall", 32, (x, y) => white), new Color (0.5f, 0.5f, 0.5f)),
			['='] = (Placeholder ("Ground", 32, (x, y) => white), new Color (0.6f, 0.4f, 0.2f)),
			['%'] = (Placeholder ("GroundPattern", 16, (x, y) => (x / 4 + y / 4) % 2 == 0 ? white : new Color (0, 0, 0)), new Color (0.6f, 0.4f, 0.2f)),
			['.'] = (Placeholder ("Back", 32, (x, y) => white), new Color (0.2f, 0.2f, 0.3f))
		};
		GameObject root = new GameObject (name, typeof(LevelRoot));
		GameObject door = null, trigger = null;
		for (int j = 0; j < 24; j++) {
			for (int i = 0; i < 40; i++) {
				char c = map [j] [i];
				float x = i - 19.5f, y = 11.5f - j, feet = 11 - j;
				// Every cell gets a background tile and collider, even where an object stands on
				// it.
				GameObject cell = Make ("LevelCell_" + i + "_" + j, root, x, y, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AutomaticCellLayer));
				(Sprite sprite, Color tint) = sprites.ContainsKey (c) ? sprites [c] : sprites ['.'];
				cell.GetComponent<SpriteRenderer> ().sprite = sprite;
				cell.GetComponent<SpriteRenderer> ().color = tint;
				if (c == 'T') {
					// Trampolines and loot are placed at the cell centre, not on its floor.
					Make ("Trampoline", root, x, y, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TrampolineCountExits), typeof(TrampolineAnimator)).layer = LayerMask.NameToLayer ("Trampoline");
				} else if (c == '$' || c == '@') {
					GameObject loot = Make ("Loot", root, x, y, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BlinkItem));
					loot.layer = LayerMask.NameToLayer ("Stuff");
					if (c == '@') {
						// @ makes the same loot as $, plus a rotating component.
						loot.AddComponent<AutoRotate> ();
					}
				} else if (c == 'E') {
					GameObject exit = Box (Make ("Exit", root, x, feet, typeof(ExitDoor), typeof(BoxCollider2D)), 1, 2, "Exit");
					// The door panel is a child one unit up, the middle of the 2-high exit box.
					exit.GetComponent<ExitDoor> ().DoorToOpen = Make ("ExitDoorPanel", exit, 0, 1, typeof(BasicDoor), typeof(SpriteRenderer)).GetComponent<BasicDoor> ();
				} else if (c == 'C' || c == 'D') {
					GameObject cop = Box (Make (c == 'D' ? "Detective" : "Cop", root, x, feet, typeof(EnemyBehaviour), typeof(BoxCollider2D)), 0.8f, 1.6f, "Opponent");
					cop.GetComponent<EnemyBehaviour> ().Speed = 0.1f;
					Make ("CopSkeleton", cop, 0, 0, typeof(SkeletonAnimation));
				} else if (c == 'H') {
					Box (Make ("HideSpot", root, x, feet, typeof(SpriteRenderer), typeof(BoxCollider2D)), 1, 2, "HideSpot");
				} else if (c == 'K') {
					// The timed door sits under a slider under a frame, so moving the slider moves
					// the door; its border hangs directly under the root and stays put.
					GameObject slider = Make ("DoorSlider", Make ("TimedDoorFrame", root, x, feet), 0, 0);
					GameObject timed = Box (Make ("TimedDoor", slider, 0, 0, typeof(OpenAndCloseDoor), typeof(SpriteRenderer), typeof(BoxCollider2D)), 1, 2, "KnockDown");
					timed.GetComponent<OpenAndCloseDoor> ().DoorBorder = Make ("DoorBorder", root, x, feet, typeof(SpriteRenderer)).transform;
				} else if (c == 'B') {
					// door and trigger keep only the last B and the last b of the map.
					door = Make ("Door", root, x, feet, typeof(BasicDoor), typeof(SpriteRenderer));
				} else if (c == 'b') {
					trigger = Box (Make ("DoorTrigger", root, x, feet, typeof(DoorTrigger), typeof(BoxCollider2D)), 1, 2, "Default");
					trigger.GetComponent<BoxCollider2D> ().isTrigger = true;
				}
			}
		}
		// The link is made after the whole map is read, so B and b may appear in either order.
		if (trigger != null) {
			trigger.GetComponent<DoorTrigger> ().Door = door.GetComponent<BasicDoor> ();
		}
		return root;
	}

	/// <summary>One typed command; a mistyped one prints one line and the game goes on.</summary>
	public static void Run (string line)
	{
		// Any run of spaces separates words.
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var keys = new Dictionary<string, KeyCode> { ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["escape"] = KeyCode.Escape };
		// numbers[k] belongs to words[k + 1]; read with the invariant culture, so 0.5 always takes
		// a dot, and a word that is not a number becomes NaN.
		float[] numbers = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray ();
		if (words.Length == 0) {
			return;
		} else if (words [0] == "wait" && numbers.Length == 1 && numbers [0] >= 0) {
			// wait takes seconds and runs 0.02 s frames, rounded to the nearest count: wait 1 runs
			// 50 frames, wait 0.1 runs 5; a quit request stops it early.
			for (int i = 0; i < Math.Round (numbers [0] / 0.02f) && !Application.QuitRequested; i++) {
				Engine.Frame ();
			}
		} else if (words [0] == "hold" && words.Length == 2 && keys.ContainsKey (words [1])) {
			Input.Hold (keys [words [1]]);
		} else if ((words [0] == "hold" && words.Length == 4 && words [1] == "mouse" || words [0] == "click" && words.Length == 3) && !numbers.Skip (numbers.Length - 2).Any (float.IsNaN)) {
			Input.HoldMouse (numbers [numbers.Length - 2], numbers [numbers.Length - 1]);
			if (words [0] == "click") {
				// A click holds the button for one frame, so the scene sees the press, then
				// releases it.
				Engine.Frame ();
				Input.Release ();
			}
		} else if (words [0] == "release" && words.Length == 1) {
			Input.Release ();
		} else if (words [0] == "button" && words.Length >= 2) {
			// The words after the target are joined by single spaces into the button's text.
			Button (words [1], string.Join (" ", words.Skip (2)));
		} else if (words [0] == "show") {
			// show alone prints the game summary; show with a name prints that object, and the
			// name may hold spaces.
			Console.WriteLine (words.Length == 1 ? ShowGame () : ShowObject (string.Join (" ", words.Skip (1))));
		} else {
			Console.WriteLine ("Unknown command: " + line.Trim ());
		}
	}

	/// <summary>
	/// Each root object with its whole tree, inactive parts included, so every component of the
	/// scene comes up once, in tree order.
	/// </summary>
	static IEnumerable<Component> SceneComponents ()
	{
		return Engine.SceneObjects.Where (o => o.transform.parent == null).SelectMany (o => o.GetComponentsInChildren<Component> (true));
	}

	/// <summary>What a UI button does: calls that public method of the scene's component of that type.</summary>
	static void Button (string target, string text)
	{
		string[] parts = target.Split ('.');
		// Components of active objects sort first and OrderBy keeps tree order among equals, so an
		// active match wins over an inactive one.
		Component component = SceneComponents ().OrderBy (c => !c.gameObject.activeInHierarchy).FirstOrDefault (c => c.GetType ().Name == parts [0]);
		MethodInfo method = parts.Length == 2 ? component?.GetType ().GetMethod (parts [1], BindingFlags.Public | BindingFlags.Instance) : null;
		// Only Type.Method with at most one parameter counts; a one-parameter method gets the
		// text, empty when no words follow the target.
		if (method == null || method.GetParameters ().Length > 1) {
			Console.WriteLine ("No button " + target + " in this scene");
			return;
		}
		try {
			method.Invoke (component, method.GetParameters ().Length == 1 ? new object[] { text } : new object[0]);
		} catch (TargetInvocationException e) {
			// An exception thrown by the called method is logged and the host goes on.
			Debug.LogError (e.InnerException);
		}
	}

	static string ShowGame ()
	{
		// The GameManager line reads each field with a null target, as a static field.
		var lines = new List<string> {
			string.Format (CultureInfo.InvariantCulture, "scene {0}, time {1:0.00} s, since load {2:0.00} s", SceneManager.GetActiveScene ().name, Time.time, Time.timeSinceLevelLoad),
			"open panels: " + string.Join (", ", SceneComponents ().OfType<PanelAnimation> ().Where (p => p.gameObject.activeInHierarchy && p.GetComponent<MessageMessager> () == null).Select (p => p.name)),
			"GameManager: " + string.Join (", ", typeof(GameManager).GetFields ().Select (f => f.Name + "=" + Format (f.GetValue (null), 0)))
		};
		// TheGameContent is set by GameControl's Awake, so the level and profile lines appear only
		// once a GameControl has woken.
		if (GameControl.TheGameContent != null) {
			lines.Add ("world " + GameControl.CurrentWorld + ", level " + GameControl.CurrentLevel + ": " + Format (GameControl.CurrentLevelObject, 0));
			lines.Add ("profile: " + Format (GameControl.ThePlayerProfile, 0));
		}
		lines.Add ("sounds: " + string.Join ("; ", AudioSource.Played.Select (p => SourceName (p.source) + " " + p.action + " " + p.clip?.name)));
		lines.Add ("analytics: " + string.Join ("; ", Analytics.Sent));
		// Both logs are cleared after printing, so each show lists only what happened since the
		// previous one.
		AudioSource.Played.Clear ();
		Analytics.Sent.Clear ();
		return string.Join (Environment.NewLine, lines);
	}

	static string SourceName (AudioSource source)
	{
		AudioManager audio = AudioManager.UnsafeInstance;
		// A source that is neither music, sfx nor an additional channel gives null, which prints
		// as an empty name.
		return source == audio.TheMusicSource ? "music" : source == audio.TheSFXSource ? "sfx" : audio.AdditionalSFXChannels.FirstOrDefault (p => p.Value == source).Key;
	}

	static string ShowObject (string name)
	{
		// Among objects of that name an active one is preferred, as Button does with components.
		GameObject shown = Engine.SceneObjects.OrderBy (o => !o.activeInHierarchy).FirstOrDefault (o => o.name == name);
		if (shown == null) {
			return "No object named " + name;
		}
		// Only components on the object itself are listed, Transform excepted since its values are
		// on the first line.
		return name + ": position " + shown.transform.position + ", scale " + shown.transform.localScale + ", rotation " + shown.transform.eulerAngles
			+ ", active " + shown.activeInHierarchy + ", layer " + shown.layer + string.Concat (shown.GetComponentsInChildren<Component> (true)
				.Where (c => c.gameObject == shown && !(c is Transform)).Select (c => Environment.NewLine + "  " + c.GetType ().Name + ": " + Format (c, 0)));
	}

	/// <summary>A value; an object's public fields and properties, one level deep.</summary>
	static string Format (object value, int depth)
	{
		if (value is string text) {
			return text;
		} else if (value is UnityEngine.Object named && depth > 0) {
			return named.name;
		} else if (value is IDictionary dictionary) {
			return "{" + string.Join (", ", dictionary.Keys.Cast<object> ().Select (k => k + ": " + dictionary [k])) + "}";
		} else if (value is IEnumerable list) {
			return "[" + string.Join (", ", list.Cast<object> ()) + "]";
		} else if (value is float number) {
			return number.ToString ("0.###", CultureInfo.InvariantCulture);
		} else if (value == null || value.GetType ().IsValueType || depth > 1) {
			return Convert.ToString (value, CultureInfo.InvariantCulture) ?? "null";
		}
		// Members declared by these base types, such as name, gameObject and transform, are left
		// out, so a script's own members and Behaviour's enabled are what show.
		Type[] engine = { typeof(UnityEngine.Object), typeof(Component), typeof(MonoBehaviour) };
		return (depth > 0 ? "{" : "") + string.Join (", ", value.GetType ().GetMembers (BindingFlags.Public | BindingFlags.Instance)
			.Where (m => (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters ().Length == 0) && !engine.Contains (m.DeclaringType))
			.Select (m => m.Name + "=" + Format (m is FieldInfo f ? f.GetValue (value) : ((PropertyInfo)m).GetValue (value), depth + 1))) + (depth > 0 ? "}" : "");
	}
}
