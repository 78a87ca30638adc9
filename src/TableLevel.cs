/// <summary>
/// The draw-lines level to play.
/// </summary>
public class TableLevel
{
    public static TableLevel wantedLevel;
    public int ID;
}
