/*
 * Moves the cup sideways on its rigidbody between two limiter transforms, adding up displacement
 * from the controller and applying it in FixedUpdate.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserCupView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Transform _transform;
        [SerializeField]
        private Transform _leftLimiter;
        [SerializeField]
        private Transform _rightLimiter;
        [SerializeField]
        private Rigidbody _rigidbody;
        [SerializeField]
        private Collider _touchField;

        private float _displacement;

        public bool IsReset { get; private set; }

        public Vector3 Position => _rigidbody.position;

        /// <summary>
        /// Calls add up until the next FixedUpdate applies the sum and clears it.
        /// </summary>
        public void AddDisplacement(float displacement)
        {
            _displacement += displacement;
        }

        /// <summary>
        /// Centres the cup between the limiters on x, keeps y and z, and stops its motion.
        /// </summary>
        public void Reset()
        {
            var position = _transform.position;
            position.x = Mathf.Lerp(_leftLimiter.position.x, _rightLimiter.position.x, 0.5f);
            _rigidbody.MovePosition(position);
            _rigidbody.velocity = Vector3.zero;
        }

        private void FixedUpdate()
        {
            if (_displacement == 0f)
            {
                return;
            }

            var position = _transform.position;
            // Displacement is a fraction of the touch field's width: 0.1 over a field 4 units wide
            // moves the cup 0.4 units.
            position.x += _displacement * Mathf.Abs(_touchField.bounds.max.x - _touchField.bounds.min.x);
            // A step that would leave the limits is dropped entirely rather than clamped, and the
            // sum is cleared either way.
            if (position.x >= _leftLimiter.position.x && position.x <= _rightLimiter.position.x)
            {
                _rigidbody.MovePosition(position);
            }

            _displacement = 0f;
        }
    }
}
