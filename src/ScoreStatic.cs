/// <summary>
/// One shared instance holds the run's score and end flags, which Interface.Start resets.
/// </summary>
class ScoreStatic{
    public static ScoreStatic score = new ScoreStatic();
    public int scoreInt;
    public int ushib;
    public int perelom;
    public bool isEnded;
    public bool wasKicked;
    public bool DidKinematic;
}
