/// <summary>
/// Holds one score that data replaces, unlike Save.data, which adds.
/// </summary>
public class SaveToJson
{
    public int score;
    public void data (int score)
    {
        this.score = score;
    }
}
