using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Game state kept across scenes: the worlds and their levels, the current level and the saved
/// player profile.
/// </summary>
public class GameControl : MonoBehaviour
{
	const string ProfileKey = "PlayerProfile";

	public static Dictionary<string, List<Level>> TheGameContent;
	public static PlayerProfile ThePlayerProfile;
	public static string CurrentWorld = "GoodView";
	public static int CurrentLevel = 1;
	// True until the menu has been shown once.
	public static bool FirstGame = true;

	public static Level CurrentLevelObject {
		get { return TheGameContent [CurrentWorld] [CurrentLevel - 1]; }
	}

	void Awake ()
	{
		if (TheGameContent == null) {
			CreateLevels ();
			LoadOfflineData ();
			UpdateLevelScores ();
		}
	}

	public static void CreateLevels ()
	{
		TheGameContent = new Dictionary<string, List<Level>> ();
		TheGameContent ["GoodView"] = new List<Level> {
			new Level ("GoodView_Level1", 1, 2, 3),
			new Level ("GoodView_Level2", 2, 3, 4),
			new Level ("GoodView_Level3", 2, 4, 5)
		};
	}

	/// <summary>
	/// Reads the saved profile back from PlayerPrefs, or starts a new one when none is saved.
	/// </summary>
	public static void LoadOfflineData ()
	{
		ThePlayerProfile = new PlayerProfile ();
		if (PlayerPrefs.HasKey (ProfileKey)) {
			XmlSerializer serializer = new XmlSerializer (typeof(PlayerProfile));
			ThePlayerProfile = (PlayerProfile)serializer.Deserialize (new StringReader (PlayerPrefs.GetString (ProfileKey)));
			ThePlayerProfile.ImportFromSerializationLists ();
		}
	}

	public static void UpdateLevelScores ()
	{
		foreach (List<Level> levels in TheGameContent.Values) {
			foreach (Level level in levels) {
				int score;
				if (ThePlayerProfile.HighestScores.TryGetValue (level.Name, out score)) {
					level.HighScore = score;
				}
			}
		}
	}

	public static void FinishedLevel (int score, bool save)
	{
		CurrentLevelObject.HighScore = score;
		ThePlayerProfile.HighestScores [CurrentLevelObject.Name] = score;
		StoreProfile ();
		if (save) {
			PlayerPrefs.Save ();
		}
	}

	public static void UpdateProfileAndSave ()
	{
		ThePlayerProfile.GamesPlayed++;
		ThePlayerProfile.ItemsRobbed += GameManager.RobbedObjects;
		StoreProfile ();
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// A next level is open once the current level's high score has reached its one-star score.
	/// </summary>
	public static bool HasNextUnlocked ()
	{
		return !IsLastLevel () && CurrentLevelObject.HighScore >= CurrentLevelObject.OneStarScore;
	}

	public static bool IsLastLevel ()
	{
		return CurrentLevel >= TheGameContent [CurrentWorld].Count;
	}

	static void StoreProfile ()
	{
		ThePlayerProfile.ExportToSerializationLists ();
		StringWriter writer = new StringWriter ();
		new XmlSerializer (typeof(PlayerProfile)).Serialize (writer, ThePlayerProfile);
		PlayerPrefs.SetString (ProfileKey, writer.ToString ());
	}
}
