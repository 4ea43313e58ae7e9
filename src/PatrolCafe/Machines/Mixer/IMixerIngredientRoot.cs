/*
 * Root for mixer ingredients that exposes a single start position.
 */
using PatrolCafe.Cafe;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public interface IMixerIngredientRoot : IRoot
    {
        Vector3 StartPosition { get; }
    }
}
