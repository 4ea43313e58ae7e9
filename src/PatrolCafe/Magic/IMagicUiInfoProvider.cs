/*
 * Looks up the UI info for a girl's magic.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Magic
{
    public interface IMagicUiInfoProvider
    {
        MagicUiInfo GetMagicInfo(Girls girl);
    }
}
