/*
 * Each update, after the base work, passes the model's playlist name to the view whenever the
 * property reports a change.
 */
using DRARITEC.MVC.Properties;
namespace PatrolCafe.Audio
{
    public class PlaylistController : DRARITEC.MVC.BaseController<PlaylistModel, PlaylistView>
    {
        public PlaylistController(PlaylistModel model, PlaylistView view) : base(model, view)
        {
        }

        protected override void Updating()
        {
            base.Updating();
            if (Model.PlaylistName.IsChanged)
            {
                View.SetPlaylist(Model.PlaylistName.Value);
            }
        }
    }
}
