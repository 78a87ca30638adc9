/// <summary>
/// The match-three game's world chosen on its map.
/// </summary>
public class SelectMapTouch
{
    public static int world;
}
