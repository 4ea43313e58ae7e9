/*
 * Component on a table cleaning effect that destroys itself once its particle system's main
 * duration has passed.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableCleanFx : MonoBehaviour
    {
        [SerializeField] private ParticleSystem _pSystem;

        private void Awake()
        {
            var duration = _pSystem.main.duration;
            Destroy(this, duration);
        }
    }
}
