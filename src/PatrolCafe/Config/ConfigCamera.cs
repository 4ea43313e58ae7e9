/*
 * Camera settings stored as Vector2 fields, with separate bottom and top pairs for X and Z and one
 * for Y, plus per-axis sensitivities that default to 0.01.
 */
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigCamera : UnityEngine.ScriptableObject
    {
        public Vector2 PositionMinMaxBottomX;
        public Vector2 PositionMinMaxBottomZ;
        public Vector2 PositionMinMaxTopX;
        public Vector2 PositionMinMaxTopZ;
        public Vector2 PositionMinMaxY;
        public float SensetivityX = 0.01f;
        public float SensetivityZ = 0.01f;
        public float SensetivityY = 0.01f;
    }
}
