/*
 * Playlist name constants that PlaylistModel assigns for the cafe and kitchen environments.
 */
namespace PatrolCafe.Audio
{
    public class PlaylistNames
    {
        public const string Cafe = "Cafe";
        public const string Kitchen = "Kitchen";
    }
}
