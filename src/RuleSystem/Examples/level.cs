namespace RuleSystem.Examples
{
    /// <summary>
    /// A match-three level as its map offers it.
    /// </summary>
    public class level
    {
        public Player map;
        public int lvshow;
    }
}
