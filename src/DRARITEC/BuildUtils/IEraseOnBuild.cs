using UnityEngine;
using DRARITEC.Generic.Routines;

namespace DRARITEC.BuildUtils
{
    /// <summary>
    /// Implementers decide for themselves what counts as a cache or hard reference to drop.
    /// </summary>
    public interface IEraseOnBuild
    {
        /// <summary>
        /// Call when rebuilding mobile client needed. Destroy all caches and hard references to prepare project for build.
        /// </summary>
        void EraseOnBuild();
    }
}
