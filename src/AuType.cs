/// <summary>
/// The sound effects; each name is also its clip under Resources/Sounds.
/// </summary>
public enum AuType
{
    coin,
    bomb,
    getitem,
    magnet,
    score,
    shield
}
