/*
 * Holds the playlist name as a changeable property and chooses it from an environment value;
 * PlaylistController watches this property and forwards changes to the view.
 */
using System;
using DRARITEC.MVC.Properties;
using PatrolCafe.Environment;
namespace PatrolCafe.Audio
{
    public class PlaylistModel : DRARITEC.MVC.BaseModelWithProperties
    {
        public ChangableProperty<string> PlaylistName { get; private set; }

        public PlaylistModel()
        {
            // Starts as an empty string with the LateUpdated update type.
            PlaylistName = CreateProperty(string.Empty, DRARITEC.MVC.UpdateTypes.LateUpdated);
        }

        public void SetPlaylistForEnvironment(Environments environment)
        {
            switch (environment)
            {
                // None leaves the current name untouched, while any value outside the three
                // handled cases throws.
                case Environments.None:
                    break;
                case Environments.Cafe:
                    PlaylistName.Value = PlaylistNames.Cafe;
                    break;
                case Environments.Kitchen:
                    PlaylistName.Value = PlaylistNames.Kitchen;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(environment), environment, null);
            }
        }
    }
}
