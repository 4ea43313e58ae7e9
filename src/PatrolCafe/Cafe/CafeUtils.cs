/*
 * Extension that rotates a 2D vector counterclockwise by an angle in degrees; for example, (1, 0)
 * rotated by 90 gives about (0, 1).
 */
using UnityEngine;

namespace PatrolCafe.Cafe
{
    public static class CafeUtils
    {
        public static Vector2 RotateVector2(this Vector2 v, float degrees)
        {
            float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
            float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

            float tx = v.x;
            float ty = v.y;
            v.x = (cos * tx) - (sin * ty);
            v.y = (sin * tx) + (cos * ty);
            return v;
        }
    }
}
