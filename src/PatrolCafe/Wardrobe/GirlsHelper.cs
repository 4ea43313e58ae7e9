/*
 * Treats each Girls value as a single bit. A girl's id is her bit index. Next and previous shift
 * the bit and wrap at either end. The rotation step divides a full circle by the number of enum
 * values minus one.
 */
using System;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    public static class GirlsHelper
    {
        /// <summary>
        /// Returns the index of the highest set bit. For 8, the value shifts 8→4→2→1, giving 3;
        /// values 0 and 1 give 0.
        /// </summary>
        public static int GetId(this Girls girl)
        {
            var res = 0;
            var v = (int) girl;
            while ((v >> 1) > 0)
            {
                res++;
                v >>= 1;
            }

            return res;
        }

        public static int Count()
        {
            return Enum.GetValues(typeof(Girls)).Length - 1;
        }

        public static Girls GetNext(this Girls girl)
        {
            var r = (int) girl;
            r <<= 1;
            // A shifted value that is not defined in the enum means the highest girl was passed.
            var hasNext = Enum.IsDefined(typeof(Girls), r);
            // Past the highest bit, wraps around to the first girl.
            return hasNext ? (Girls) r : Girls.Aloynka;
        }

        public static Girls GetPrev(this Girls girl)
        {
            var r = (int) girl;
            r >>= 1;
            var totalGirls = Enum.GetValues(typeof(Girls)).Length;
            if (r == 0)
            {
                // This wraps to the highest bit. An enum with five values (one extra value plus
                // bits 1, 2, 4 and 8) gives 1 << 3 = 8. It matches the highest girl only for that
                // layout.
                r = 1 << (totalGirls - 2);
            }

            return (Girls) r;
        }

        public static float GetRotationStep()
        {
            var girls = Enum.GetValues(typeof(Girls));
            var count = girls.Length - 1;
            // Guards against dividing by zero. With 4 girls the result is π/2 radians, which is
            // 90°.
            return count == 0 ? 0 : 2f * Mathf.PI / count;
        }
    }
}
