/*
 * Supplies the parent transform for mixer ingredients and a random start position for each one.
 */
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public class MixerIngredientRoot : MonoBehaviour, IMixerIngredientRoot
    {
        [SerializeField]
        private Transform _root;

        [SerializeField]
        private Transform _positionMin;

        [SerializeField]
        private Transform _positionMax;

        public Transform Root => _root;

        public Vector3 StartPosition
        {
            get
            {
                var min = _positionMin.position;
                var max = _positionMax.position;
                // Picks a uniformly random point on the segment between the two marker transforms;
                // for example, min (0,0,0), max (2,4,0) and a random value of 0.5 give (1,2,0).
                return min + (max - min) * Random.value;
            }
        }
    }
}
