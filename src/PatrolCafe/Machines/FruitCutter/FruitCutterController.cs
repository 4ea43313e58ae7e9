/*
 * Drives the fruit cutter machine through the states JustStarted, Scan and Cut, reacting to model
 * events (start, finish, laser start and stop, deferred start) and view events (scan and cut).
 * During Scan, each update shows the mark of every slice the scanner has just passed. When the
 * scan ends the laser turns on. A cut attempt succeeds only if the laser lies within half the
 * nearest slice's Width of that slice's position. A successful cut plays the view's cut animation
 * and then the slice's own animation. After that the model is told, and the laser returns if
 * slices are left.
 */
using System.Linq;
using DRARITEC.Audio;
using PatrolCafe.Config;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitCutterController : BaseMachineController<FruitCutterModel, FruitCutterView>
	{
		private const Sound IncisionSound = Sound.Incision;
		private readonly IFruitScanner _fruitScanner;
		
		private FruitCutterState _state;
		private ISlice _currentSlice;
		
		private float _prevScannerPos;
		/// <summary>
		/// When set, OnStarting skips the start animation. It then runs only when the model raises
		/// PlayStartingAnimationAction, and OnFinished clears the flag.
		/// </summary>
		private bool _isDefferedStarting;

		public FruitCutterController( FruitCutterModel model, FruitCutterView mainView, IFruitScanner fruitScanner,
			ConfigFruitCutter config )
			: base( model, mainView )
		{
			_fruitScanner = fruitScanner;
			mainView.SetLaserSpeed( config.LaserSpeed );
			Model.Starting += OnStarting;
			Model.Finished += OnFinished;

			
			Model.StartLaserAction+= OnStartLaser;
			Model.StopLaserAction += OnStopLaser;
			Model.UpdateIsLaserOnMark += OnUpdateIsLaserOnMark;

			Model.SetDeferredStartAction += SetDeferredStart;
			Model.PlayStartingAnimationAction += PlayStartingAnimation;

			View.ScanStarted += OnScanStarted;
			View.ScanFinished += OnScanFinished;
			View.TryToStartCut += OnTryToStartCut;
			View.CutFinished += OnCutFinished;
		}

		protected override void Updating()
		{
			base.Updating();

			// The view is only updated when its active state differs from the model's.
			if( View.IsActive != Model.IsActive )
			{
				View.SetIsActive( Model.IsActive );
			}

			// if fruit is on scanner and not cutted
			if( _state == FruitCutterState.Scan )
			{
				UpdateScan();
			}
		}

		private void UpdateScan()
		{
			float scannerPos = _fruitScanner.Position;
			foreach( ISlice slice in Model.Slices )
			{
				// The break relies on Model.Slices being in ascending position order, so no later
				// slice can lie behind the scanner.
				if( scannerPos < slice.Position )
				{
					break;
				}

				// A mark is shown only for slices crossed since the last frame. For example, with
				// the scanner moving from 1.0 to 1.3, a slice at 1.2 is marked.
				if( _prevScannerPos < slice.Position && slice.Position < scannerPos )
				{
					slice.ShowMark( Model.SliceMarkWidth );
				}
			}

			_prevScannerPos = scannerPos;
		}

		private void SetDeferredStart()
		{
			_isDefferedStarting = true;
		}

		private void OnStarting()
		{
			// The button position is copied on every start, whether deferred or not.
			Model.BtnPosition = View.BtnPosition;

			if( _isDefferedStarting )
			{
				return;
			}
			PlayStartingAnimation();
		}

		private void PlayStartingAnimation()
		{
			_state = FruitCutterState.JustStarted;
			View.PlayStartAnimation();
		}

		private void OnFinished()
		{
			_isDefferedStarting = false;
			View.TurnOffLaser();
			View.StopLaser();
			View.PlayStopAnimation();
		}
		
		private void OnStopLaser()
		{
			View.StopLaser();
		}

		private void OnStartLaser()
		{
			View.StartLaser();
		}

		private void OnScanStarted()
		{
			_state = FruitCutterState.Scan;
			// Starting from the scanner's current position keeps slices already behind it from
			// being marked.
			_prevScannerPos = _fruitScanner.Position;
		}

		private void OnScanFinished()
		{
			_state = FruitCutterState.Cut;
			View.TurnOnLaser();
		}

		private void OnTryToStartCut()
		{
			ISlice slice = Model.FindNearestSlice( View.LaserPosition );

			// The laser is switched off before the check, in both outcomes.
			View.TurnOffLaser();
			if( IsLaserOnMark() )
			{
				IncisionSound.Play();
				Model.IsLaserStartCutting = true;
				Model.IsLaserCutting = true;
				_currentSlice = slice;
				View.PlayCutAnimation();
			}
			else
			{
				View.PlayDeclineSoundAndContinue();
				Model.OnDeclineCut();
			}
		}

		private void OnUpdateIsLaserOnMark()
		{
			Model.IsLaserOnMark = IsLaserOnMark();
		}

		private bool IsLaserOnMark()
		{
			ISlice slice = Model.FindNearestSlice( View.LaserPosition );
			// For example, a slice at 2.0 with width 0.4 accepts a laser at 1.85 (1.8 < 1.85 <
			// 2.2). A laser at exactly 2.2 is rejected because both bounds are strict.
			return slice != null && slice.Position - slice.Width / 2 < View.LaserPosition &&
			       View.LaserPosition < slice.Position + slice.Width / 2;
		}

		private void OnCutFinished()
		{
			// A cut that finishes after the machine has switched off is ignored.
			if( !Model.IsActive )
			{
				return;
			}

			// The callback reads _currentSlice when it runs, so the field must keep the same slice
			// until the slice animation completes.
			_currentSlice.PlayCutAnimation( () =>
			{
				Model.CutFinished( _currentSlice );
				_currentSlice = null;
				// The laser comes back only while the machine is on and slices remain, which assumes
				// Model.CutFinished removes the cut slice.
				if( Model.IsActive && Model.Slices.Any() )
				{
					View.TurnOnLaser();
				}
			} );
		}
	}
}
