/*
 * Contract for any object that exposes a root Transform.
 */
using UnityEngine;

namespace PatrolCafe.Cafe
{
    public interface IRoot
    {
        Transform Root { get; }
    }
}
