/*
 * Sets Unity's global physics gravity, either from supplied settings or from a built-in default
 * that pulls down the Y axis at 9.81.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Gravity
{
    public class GravitySetter
    {
        private readonly GravitySettings StandardGravitySettings = new GravitySettings
        {
            Gravity = new Vector3(0, -9.81f, 0)
        };

        public GravitySetter() { }

        public void SetGravity(GravitySettings gravitySettings)
        {
            // Physics.gravity is global, so the value applies to every rigidbody until it is set
            // again.
            Physics.gravity = gravitySettings.Gravity;
        }

        public void SetStandardGravity()
        {
            SetGravity(StandardGravitySettings);
        }
    }
}
