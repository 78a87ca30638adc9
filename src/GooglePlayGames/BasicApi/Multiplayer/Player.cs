#pragma warning disable 1591

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// This class represents a player, and it is used in the context of real-time multiplayer games.
    /// </summary>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal, so only the plugin's own assembly can create players.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
