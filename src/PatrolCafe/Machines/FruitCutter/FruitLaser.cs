/*
 * Moves the laser head back and forth along a rail centred on this object. The rail reaches
 * railLength times the world x-scale on each side, and the head travels at a fixed speed while
 * moving. At either end the velocity reverses and any overshoot is reflected back inside the rail.
 * On each moving frame the work sound is started if it is not already playing, and Stop silences
 * it.
 */
using DRARITEC.Audio;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitLaser : MonoBehaviour, IFruitLaser
	{
		private const Sound LaserWorkSound = Sound.FruitCutterLaserWork;

		[SerializeField]
		private GameObject _laserHead;

		[SerializeField]
		private float _railLength = 4.5f;

		private float _speed;
		private bool _isFruitCutterSoundPlay;
		private bool _moving;
		private float _velocity;

		public void Awake()
		{
			// The head starts moving towards +x. Because SetSpeed also sets _velocity, it makes no
			// difference whether SetSpeed runs before or after Awake.
			_velocity = _speed;
		}

		public float Position
		{
			get
			{
				return _laserHead.transform.position.x;
			}
		}

		public void SetSpeed( float speed )
		{
			_speed = speed;
			// Resetting the velocity to +speed also sets the direction back to +x.
			_velocity = speed;
		}

		public void StartMoving()
		{
			_moving = true;
		}

		public void Stop()
		{
			_moving = false;
			LaserWorkSound.Stop();
			_isFruitCutterSoundPlay = false;
		}

		public void Update()
		{
			if( !_moving )
			{
				return;
			}

			// Moves the head by speed units per second along x, scaled by deltaTime.
			_laserHead.transform.position += new Vector3( _velocity, 0, 0 ) * UnityEngine.Time.deltaTime;

			if( !LaserWorkSound.IsPlaying())
			{
				LaserWorkSound.Play();
			}

			// The rail end is the centre plus railLength × lossyScale.x. For example, centre 0,
			// railLength 4.5 and scale 1 give ends at ±4.5.
			if( _laserHead.transform.position.x > transform.position.x + ( _railLength * transform.lossyScale.x ) )
			{
				_velocity = -_speed;
				float posOffset = _laserHead.transform.position.x -
				                  ( transform.position.x + ( _railLength * transform.lossyScale.x ) );
				// Reflects the overshoot: a head at 4.7 with the end at 4.5 has an offset of 0.2
				// and is placed at 4.3, as if it had bounced.
				_laserHead.transform.position = new Vector3( _laserHead.transform.position.x - posOffset * 2,
					_laserHead.transform.position.y, _laserHead.transform.position.z );
			}
			else if( _laserHead.transform.position.x < transform.position.x - ( _railLength * transform.lossyScale.x ) )
			{
				_velocity = _speed;
				float posOffset = transform.position.x - ( _railLength * transform.lossyScale.x ) -
				                  _laserHead.transform.position.x;
				_laserHead.transform.position = new Vector3( _laserHead.transform.position.x + posOffset * 2,
					_laserHead.transform.position.y, _laserHead.transform.position.z );
			}
		}

		private void OnDrawGizmosSelected()
		{
			Gizmos.matrix = Matrix4x4.TRS( transform.position, transform.rotation, transform.lossyScale );
			Gizmos.color = new Color( 1, 0, 0, 0.9f );
			// The cube is drawn in local space, so the TRS matrix scales it by lossyScale to match
			// the rail ends used in Update when the object is not rotated.
			Gizmos.DrawCube( Vector3.zero, new Vector3( _railLength * 2, 0.2f, 0.2f ) );
		}
	}
}
