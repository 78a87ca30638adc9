/// <summary>
/// The match-three game's chosen world.
/// </summary>
public class WorldData
{
    public static int world;
}
