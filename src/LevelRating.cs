/// <summary>
/// A level's three rating targets: stars to collect, the time to beat as "mm:ss", and the most
/// crashes allowed.
/// </summary>
[System.Serializable]
public class LevelRating
{
	public int stars;
	public string time;
	public int deaths;

	public LevelRating(int stars, string time, int deaths)
	{
		this.stars = stars;
		this.time = time;
		this.deaths = deaths;
	}
}
