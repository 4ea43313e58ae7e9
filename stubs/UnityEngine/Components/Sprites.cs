// Stand-in for the namespaces UnityEngine.Sprites and UnityEngine.Animations (no engine here): the game imports both and
// calls nothing of them; one type each declares them.
namespace UnityEngine.Sprites
{
    public static class DataUtility { }
}

namespace UnityEngine.Animations
{
    public enum Axis { None }
}
