// Stand-in for UnityEngine.Sprites.DataUtility and UnityEngine.Animations.Axis (no engine here): sprite UV and
// padding figures computed from the sprite's rects (no atlas packing).
using System;

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        public static Vector4 GetInnerUV(Sprite sprite)
        {
            var t = sprite.texture; var r = sprite.textureRect; var b = sprite.border;
            return new Vector4((r.x + b.x) / t.width, (r.y + b.y) / t.height, (r.xMax - b.z) / t.width, (r.yMax - b.w) / t.height);
        }
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            var t = sprite.texture; var r = sprite.textureRect;
            return new Vector4(r.x / t.width, r.y / t.height, r.xMax / t.width, r.yMax / t.height);
        }
        public static Vector4 GetPadding(Sprite sprite) => Vector4.zero;
        public static Vector2 GetMinSize(Sprite sprite) => new Vector2(sprite.border.x + sprite.border.z, sprite.border.y + sprite.border.w);
    }
}

namespace UnityEngine.Animations
{
    [Flags]
    public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}
