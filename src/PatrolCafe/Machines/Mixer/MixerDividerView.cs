/*
 * Rotates the divider through its Rigidbody: the Rotation setter only stores a target that
 * FixedUpdate applies with MoveRotation, while the getter reads the actual transform.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public class MixerDividerView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Transform _transform;

        [SerializeField]
        private Rigidbody _rigidbody;

        private Quaternion _rotation;

        public Vector3 Position => _rigidbody.position;

        public Quaternion Rotation
        {
            get => _transform.rotation;
            set => _rotation = value;
        }

        private void Awake()
        {
            // Starting from the scene rotation stops FixedUpdate from snapping to identity before
            // any target is set.
            _rotation = _transform.rotation;
        }

        private void FixedUpdate()
        {
            _rigidbody.MoveRotation(_rotation);
        }
    }
}
