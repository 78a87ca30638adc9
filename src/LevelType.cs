/// <summary>
/// The kind of game a map level opens.
/// </summary>
public enum LevelType
{
    runner,
    matchThree,
    DrawLines
}
