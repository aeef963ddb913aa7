/// <summary>
/// One level of a world: its prefab name, the scores of its stars and the best score reached.
/// </summary>
public class Level
{
	public string Name;
	public int OneStarScore;
	public int TwoStarScore;
	public int ThreeStarScore;
	public int HighScore;

	public Level (string name, int oneStarScore, int twoStarScore, int threeStarScore)
	{
		Name = name;
		OneStarScore = oneStarScore;
		TwoStarScore = twoStarScore;
		ThreeStarScore = threeStarScore;
	}
}
