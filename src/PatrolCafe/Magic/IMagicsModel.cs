/*
 * Model over all girls' magic: casting by girl and reading each one's duration.
 */
using PatrolCafe.Cafe.Girls;
using DRARITEC.MVC;

namespace PatrolCafe.Magic
{
    public interface IMagicsModel : IModel
    {
        MagicDuration GetMagicDuration(Girls girl);

        void Cast(Girls girl);
    }
}
