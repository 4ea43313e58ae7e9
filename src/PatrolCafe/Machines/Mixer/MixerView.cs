/*
 * Drives the mixer's visuals: the two bowls' liquid views, the ingredient icon on the target side,
 * the mixer animation and the bowl particle effects. SetIsActive(true) resets the animation and
 * snapshots the bowl positions, which DoUpdate then keeps in step with the bowl transforms each
 * frame. SetCaughtIngredient only raises flags. The next DoUpdate plays the matching effect at the
 * recorded bowl, and DoLateUpdate clears the flags. Init must run before SetIngredientSprites,
 * since both read the config.
 */
using PatrolCafe.Config;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Machines.Mixer
{
	public class MixerView : BaseMachineView
	{
		[SerializeField] private Image _imageIngredientLeft;
		[SerializeField] private Image _imageIngredientRight;
		
		[Space][SerializeField] private Animator _animator;
		[SerializeField] private Transform _leftBowl;
		[SerializeField] private Transform _rightBowl;

		[Space][SerializeField] private ParticleSystem _rightIngredientBowlEffect;
		[SerializeField] private ParticleSystem _wrongIngredientBowlEffect;
		
		[Space][SerializeField] private MixerLiquidView _leftBowlLiquidView;
		[SerializeField] private MixerLiquidView _rightBowlLiquidView;

		private ConfigMixer _config;
		private MixerAnimation _mixerAnimation;

		/// <summary>
		/// Holds the icon object shown last; it is hidden before either side's icon is shown.
		/// </summary>
		private GameObject _previousSprite;

		private bool _isRightIngredient;
		private bool _isWrongIngredient;
		private bool _isLeftBowl;


		public Vector3[] BowlPositions { get; private set; }
		public bool IsActing { get; private set; }
		public bool IsIngredientSideLeft { get; private set; }

		public override void DoUpdate()
		{
			base.DoUpdate();
			
			_leftBowlLiquidView.DoUpdate();
			_rightBowlLiquidView.DoUpdate();

			// BowlPositions stays null until the first SetIsActive(true). Index 0 is the left bowl
			// and index 1 the right, and the array is updated in place rather than replaced.
			if(BowlPositions != null)
			{
				if(BowlPositions[0] != _leftBowl.position)
				{
					BowlPositions[0] = _leftBowl.position;
				}

				if(BowlPositions[1] != _rightBowl.position)
				{
					BowlPositions[1] = _rightBowl.position;
				}
			}

			CheckBowlAniamtions();
		}
		public override void DoLateUpdate()
		{
			base.DoLateUpdate();
			
			_leftBowlLiquidView.DoLateUpdate();
			_rightBowlLiquidView.DoLateUpdate();

			// The catch flags are cleared after DoUpdate has used them, so each
			// SetCaughtIngredient triggers its effect once.
			_isRightIngredient = false;
			_isWrongIngredient = false;
		}

		public bool IsStartAnimationEnded
		{
			// Returns false while not acting; otherwise it returns the animation's own flag.
			get { return IsActing ? _mixerAnimation.IsStartAnimationEnded : IsActing; }
		}

		public void Init(ConfigMixer config)
		{
			_config = config;

			_leftBowlLiquidView.SpeedStep = _config.LiquidSpeedStep;
			_leftBowlLiquidView.WorkSpeed = _config.LiquidAtWorkingSpeed;
			_leftBowlLiquidView.NormalSpeed = _config.LiquidNormalSpeed;

			_rightBowlLiquidView.SpeedStep = _config.LiquidSpeedStep;
			_rightBowlLiquidView.WorkSpeed = _config.LiquidAtWorkingSpeed;
			_rightBowlLiquidView.NormalSpeed = _config.LiquidNormalSpeed;
		}

		public void SetIngredientSprites(IngredientId ingredient, bool isLeft)
		{
			IsIngredientSideLeft = isLeft;
			
			// Unity's object-to-bool check is false for a null or destroyed object, so the first
			// call skips the hide.
			if(_previousSprite)
			{
				_previousSprite.SetActive(false);
			}
			
			if(isLeft)
			{
				_imageIngredientLeft.sprite = _config.GetIconByIngredientId(ingredient);
				_previousSprite = _imageIngredientLeft.gameObject;
			}
			else
			{
				_imageIngredientRight.sprite = _config.GetIconByIngredientId(ingredient);
				_previousSprite = _imageIngredientRight.gameObject;
			}
			
			// The target side's liquid is marked correct and the other side's is not; only the
			// target side gets the ingredient's gradient.
			_leftBowlLiquidView.SetIsCorrect(isLeft);
			_rightBowlLiquidView.SetIsCorrect(!isLeft);
			(isLeft ? _leftBowlLiquidView : _rightBowlLiquidView).SetNewGradient(_config.GetGradientByIngredientId(ingredient));

			_previousSprite.SetActive(true);
		}
		public override void DoReset()
		{
			base.DoReset();

			_leftBowlLiquidView.IsPlaying = false;
			_rightBowlLiquidView.IsPlaying = false;
			
			_leftBowlLiquidView.IsActive = false;
			_rightBowlLiquidView.IsActive = false;
		}
		public void SetIsActing(bool isActing)
		{
			// Repeating the same value does nothing, so StartAction and StopAction are not called
			// twice in a row.
			if(IsActing == isActing)
				return;

			IsActing = isActing;
			
			if(isActing)
			{
				_leftBowlLiquidView.IsActive = true;
				_rightBowlLiquidView.IsActive = true;
				
				_leftBowlLiquidView.IsNormalSpeed = false;
				_rightBowlLiquidView.IsNormalSpeed = false;
				
				_leftBowlLiquidView.IsPlaying = true;
				_rightBowlLiquidView.IsPlaying = true;
				
				_mixerAnimation.StartAction();
			}
			else
			{
				// Stopping only returns the liquids to normal speed; DoReset is what turns them
				// off.
				_leftBowlLiquidView.IsNormalSpeed = true;
				_rightBowlLiquidView.IsNormalSpeed = true;
				
				_mixerAnimation.StopAction();
			}
		}
		public override void SetIsActive(bool isActive)
		{
			base.SetIsActive(isActive);

			if(!isActive)
				return;
			
			_mixerAnimation.Reset();
			
			BowlPositions = new[] {_leftBowl.position, _rightBowl.position};
		}
		
		public void SetCaughtIngredient(bool isLeft, bool isCorrectIngredient)
		{
			if(isCorrectIngredient)
			{
				_isRightIngredient = true;
			}
			else
			{
				_isWrongIngredient = true;
			}
			
			// Only one side is stored, so if both flags rise in one frame, both effects play at
			// the last caught side.
			_isLeftBowl = isLeft;
		}
		
		protected override void Awake()
		{
			base.Awake();

			// Created in Awake so that it exists before SetIsActing, SetIsActive or
			// IsStartAnimationEnded use it.
			_mixerAnimation = new MixerAnimation(_animator);
		}
		
		private void CheckBowlAniamtions()
		{
			if(!_isRightIngredient && !_isWrongIngredient)
				return;

			if(_isRightIngredient && _rightIngredientBowlEffect != null)
			{
				_rightIngredientBowlEffect.Play();
				_rightIngredientBowlEffect.transform.position = _isLeftBowl ? BowlPositions[0] : BowlPositions[1];
			}

			if(_isWrongIngredient && _wrongIngredientBowlEffect != null)
			{
				_wrongIngredientBowlEffect.Play();
				_wrongIngredientBowlEffect.transform.position = _isLeftBowl ? BowlPositions[0] : BowlPositions[1];
			}
		}
		
	}
}
