/*
 * Drives two particle effect sets, one for a correct ingredient and one for an incorrect one.
 * Emission, gradient and speed changes touch only the set picked by SetIsCorrect. Callers write
 * the public properties, and DoUpdate and DoLateUpdate apply only those that differ from the
 * cached private copies, so unchanged settings are not reapplied every frame.
 */
using System.Collections.Generic;
using UnityEngine;

using DRARITEC.MVC;

namespace PatrolCafe.Machines.Mixer {
	public class MixerLiquidView : BaseViewMonoBehaviour {
		[SerializeField] GameObject _correctIngredientFX;
		[SerializeField] GameObject _incorrectIngredientFX;

		ParticleSystem[] _correctParticleSystems;
		ParticleSystem[] _incorrectParticleSystems;

		Gradient _currentGradient;

		bool _isCorrect;
		bool _isChangeGradient;
		bool _isPlaying;
		bool _isNormalSpeed;
		bool _isActive;

		float _normalSpeed;
		float _workSpeed;
		float _speedStep;

		public MixerLiquidView() {
		}

		public bool IsPlaying { get; set; }
		public bool IsActive { get; set; }

		public bool IsNormalSpeed { get; set; }
		public float NormalSpeed { get; set; }
		public float WorkSpeed { get; set; }
		public float SpeedStep { get; set; }

		public bool IsSpeedDeffers => _normalSpeed != NormalSpeed || _workSpeed != WorkSpeed || _speedStep != SpeedStep;
		IEnumerable<ParticleSystem> CurrentParticleSystems => _isCorrect ? _correctParticleSystems : _incorrectParticleSystems;

		public void Awake() {
			_correctParticleSystems = _correctIngredientFX.GetComponentsInChildren<ParticleSystem>();
			_incorrectParticleSystems = _incorrectIngredientFX.GetComponentsInChildren<ParticleSystem>();
		}

		public override void DoUpdate () {
			base.DoUpdate ();

			if(IsActive != _isActive)
				SetActive(IsActive);

			if(IsPlaying != _isPlaying)
				SetIsPlaying(IsPlaying);

			if(IsNormalSpeed != _isNormalSpeed)
				SetIsNormalSpeed(IsNormalSpeed);

			// A gradient set before DoUpdate is dropped here. Only a gradient set after DoUpdate
			// and before DoLateUpdate in the same frame reaches the trails.
			_isChangeGradient = false;
		}

		public override void DoLateUpdate () {
			base.DoLateUpdate();

			if(_isChangeGradient)
				SetLiquidTrailsGradient(_currentGradient);

			// All three speed values are cached before they are applied, so later frames skip this
			// work until one of the properties changes.
			if(IsSpeedDeffers) {
				UpdateSpeedValues();
				UpdateSpeed();
			}
		}

		public void SetNewGradient(Gradient gradient) {
			_currentGradient = gradient;
			_isChangeGradient = true;
		}

		public void SetIsCorrect(bool isCorrect) {
			// Emission is stopped on the old set before switching. If IsPlaying is still true, the
			// next DoUpdate finds it differs from the cleared cache and enables emission on the
			// new set.
			SetIsPlaying(false);

			_isCorrect = isCorrect;
		}

		void SetIsPlaying(bool isPlaying) {
			_isPlaying = isPlaying;
			SetConcreteIsPlaying();
		}

		void SetIsNormalSpeed(bool isNormal) {
			_isNormalSpeed = isNormal;
			UpdateSpeed();
		}

		void SetLiquidTrailsGradient(Gradient gradient) {
			foreach (var particleSystem in CurrentParticleSystems) {
				var trails = particleSystem.trails;
				trails.colorOverTrail = gradient;
			}
		}

		void UpdateSpeedValues() {
			_speedStep = SpeedStep;
			_workSpeed = WorkSpeed;
			_normalSpeed = NormalSpeed;
		}

		void SetConcreteIsPlaying() {
			foreach (var particleSystem in CurrentParticleSystems) {
				var emission = particleSystem.emission;
				emission.enabled = _isPlaying;
			}
		}

		void SetActive(bool isActive) {
			_isActive = isActive;

			_correctIngredientFX.gameObject.SetActive(isActive);
			_incorrectIngredientFX.SetActive(isActive);
		}

		void UpdateSpeed() {
			// Each successive system runs faster by the step. With a work speed of 2, a step of
			// 0.5 and three systems, the speeds are 2, 2.5 and 3.
			var speed = _isNormalSpeed ? _normalSpeed : _workSpeed;

			foreach (var particleSystem in CurrentParticleSystems) {
				var main = particleSystem.main;
				main.simulationSpeed = speed;
				speed += _speedStep;
			}
		}
	}
}
