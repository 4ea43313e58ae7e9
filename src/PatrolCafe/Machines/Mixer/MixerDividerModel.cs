/*
 * Holds the mixer divider's rotation and tilts it about z by input scaled to a configured maximum
 * angle, keeping the result within plus or minus that angle.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    //--------------------------------------------------------------------------------------------------------------------------------------//
    public class MixerDividerModel : OldBaseModel
    {
        //___________________________________________________________________________________________________________
        private readonly float _maxAngle;

        //___________________________________________________________________________________________________________
        public Vector3 Position { get; set; }
        public Quaternion Rotation { get; private set; }

        //___________________________________________________________________________________________________________
        public MixerDividerModel(ConfigMixer configMixer, IOldController controller) : base(controller)
        {
            _maxAngle = configMixer.DividerAngleMax;
        }

        //___________________________________________________________________________________________________________
        public void SetRotation(Quaternion rotation)
        {
            Rotation = rotation;
        }

        public void AddRotationValue(float deltaAngle)
        {
            var angles = Rotation.eulerAngles;
            // deltaAngle is a fraction of the maximum: with a maximum of 30, a delta of 0.5 adds
            // 15 degrees.
            var value = angles.z + deltaAngle * _maxAngle;

            // eulerAngles.z lies in 0..360, so angles above 180 become negative before clamping;
            // for example, z 350 with delta -1 and maximum 30 gives 320, then -40, then -30.
            if (value > 180)
                value -= 360;

            value = Mathf.Clamp(value, -_maxAngle, _maxAngle);

            Rotation = Quaternion.Euler(new Vector3(angles.x, angles.y, value));
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------//
}
