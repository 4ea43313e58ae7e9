/*
 * WayPoint is an immutable position-and-rotation pair with value equality. Equals and GetHashCode
 * compare the components exactly. The == operator uses Unity's own Vector3 and Quaternion
 * operators, which allow a small tolerance, so two points can be == without being Equals.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class WayPoint
    {
        public readonly Vector3 Position;
        public readonly Quaternion Rotation;

        public WayPoint(Vector3 position, Quaternion rotation)
        {
            Position = position;
            Rotation = rotation;
        }

        protected bool Equals(WayPoint other)
        {
            return Position.Equals(other.Position) && Rotation.Equals(other.Rotation);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check keeps an instance of a derived type from ever equalling a plain
            // WayPoint.
            return obj.GetType() == GetType() && Equals((WayPoint) obj);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this is (position hash * 397) ^ rotation
            // hash.
            return Position.GetHashCode() * 397 ^ Rotation.GetHashCode();
        }

        public override string ToString()
        {
            return $"POS: {Position} | ROT: {Rotation}";
        }

        public static bool operator ==(WayPoint left, WayPoint right)
        {
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null)) return false;
            if (ReferenceEquals(right, null)) return false;
            return left.Position == right.Position && left.Rotation == right.Rotation;
        }

        public static bool operator !=(WayPoint left, WayPoint right)
        {
            return !(left == right);
        }
    }
}
