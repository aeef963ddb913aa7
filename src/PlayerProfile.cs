/*
 * Player statistics kept for saving. XmlSerializer skips the score dictionary, so it is mirrored
 * into two parallel arrays. Call ExportToSerializationLists before serializing, and
 * ImportFromSerializationLists after deserializing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class PlayerProfile
{
	public PlayerProfile ()
	{
		GamesPlayed = 0;
		JumpsPerformed = 0;
		ItemsRobbed = 0;
		// A new profile starts with zero counts and an empty score map.
		HighestScores = new Dictionary<string, int> ();
	}

	public int GamesPlayed {
		get;
		set;
	}

	public int JumpsPerformed {
		get;
		set;
	}
	
	public int ItemsRobbed {
		get;
		set;
	}

	[XmlIgnoreAttribute]
	public Dictionary<string,int> HighestScores;
	
	public void ExportToSerializationLists ()
	{
		DictionarySerializerUtil<string,int>.BuildListsFromDictionary (HighestScores, out _HighestScoreLevels,
			out _HighestScoreScores);
	}
	
	public void ImportFromSerializationLists ()
	{
		HighestScores = DictionarySerializerUtil<string,int>.BuildDictionaryFromLists (_HighestScoreLevels,
			_HighestScoreScores);
	}
	
	/// <summary>
	/// Level keys; index i pairs with _HighestScoreScores[i].
	/// </summary>
	public string[] _HighestScoreLevels;
	
	public int[] _HighestScoreScores;
}
