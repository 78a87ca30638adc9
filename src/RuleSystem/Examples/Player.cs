namespace RuleSystem.Examples
{
    /// <summary>
    /// The match-three level to play, by name.
    /// </summary>
    public class Player
    {
        public string Name;
    }
}
