/*
 * Scene name strings kept as constants; each value equals its member name.
 */
namespace PatrolCafe.Scenes
{
    public static class SceneNames
    {
        public const string Start = "Start";
        public const string Empty = "Empty";
        public const string Cafe = "Cafe";
        public const string Logo = "Logo";
    }
}
