using RuleSystem.Examples;

/// <summary>
/// What the match-three game reads when it opens: its mode, the score and the level to play.
/// </summary>
public class MapLoader
{
    public static int Mode;
    public static int score;
    public static Player MapPlayer;
}
