/// <summary>
/// Where the runner scene is: the players shop comes first, so a new Controller starts there.
/// </summary>
public enum GameMenu
{
    shopPlayer,
    shopBonus,
    game
}
