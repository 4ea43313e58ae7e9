/*
 * Runs the kitchen mini-game for one order. It picks the current uncooked recipe and brings the
 * machine for its next ingredient onto the table. When that machine or the recipe is clicked, it
 * zooms the camera onto the machine, then collects the ingredients the machine reports as cooked.
 * Per-frame checks in Updating and LateUpdating poll the machines and spawned windows to advance
 * KitchenModelStates, while DOTween sequences move machines between KitchenPlace positions and
 * call into the next step when they finish. The State setter keeps the order paused in every state
 * except PlayingMachine. SetKitchenPlaces must run before any machine is moved, and Order must be
 * set before SetActive(true).
 */
namespace PatrolCafe.Kitchen {
 	using System;
 	using System.Collections.Generic;
  using System.Linq;

  using DG.Tweening;
  using UnityEngine;

  using DRARITEC.Audio;
  using DRARITEC.MVC;

  using PatrolCafe.Camera;
  using PatrolCafe.Config;
  using PatrolCafe.Environment;
  using PatrolCafe.Input;
  using PatrolCafe.Machines;
  using PatrolCafe.Orders;
  using PatrolCafe.Ui;

  using Assets.Scripts.Ui;
  using ModestTree;
	
	public class KitchenModel : OldBaseModel, IKitchenModel, IBackAndroidHandler {
		public KitchenModel(
			IKitchenController controller,
			MachinesContainer machinesContainer,
			CamerasContainer camerasContainer,
			ConfigKitchen configKitchen,
			WindowsSpawner windowsSpawner,
			KitchenGirlsController kitchenGirlsController
		) : base( controller ) {
			this._machinesContainer = machinesContainer;
			this._camerasContainer = camerasContainer;
			this._configKitchen = configKitchen;
			this._windowsSpawner = windowsSpawner;
			this._kitchenGirlsController = kitchenGirlsController;

			this._sequences = new Dictionary<MachineTypes, Sequence>();

			// Captures the kitchen camera's position and orthographic size at construction;
			// MoveCameraBack tweens the camera back to these values after each zoom.
			var cameraModel = this._camerasContainer.GetCameraModelOfType( CameraTypes.Kitchen );
			this._kitchenCameraStartPosition = cameraModel.Position.Value;
			this._kitchenCameraStartSize = cameraModel.OrthographicSize.Value;

			this._orderCompleteInKitchen = Sound.Hooray;
		}
 
 		public BackAndroidHandlers Type { get; private set; }

    public bool IsActive { get; private set; }
	 	public bool IsButtonBackAllowed { get; set; }
    public IOrder Order { get; set; }

    public Environments EnvironmentType => Environments.Kitchen;

    public void SetKitchenPlaces( IEnumerable<KitchenPlace> kitchenPlaces ) {
      this._kitchenPlaces = kitchenPlaces.ToArray();
    }

    /// <summary>
    /// Reports RecipeId.None while no recipe is current, for example after every recipe of the
    /// order is cooked.
    /// </summary>
    public RecipeId SelectedRecipe => this._currentKitchenRecipe != null ? this._currentKitchenRecipe.Recipe.Id : RecipeId.None;
    /// <summary>
    /// RecipeId.None lifts the restriction; any other value lets only that recipe be clicked or
    /// played, see IsRecipeBlockedByTutorial.
    /// </summary>
    public RecipeId TutorialAllowedRecipe { get; set; }

    public MachineTypes SelectedMachine { get; private set; }

    private IKitchenRecipe CurrentKitchenRecipe {
      get => this._currentKitchenRecipe;
      set => this._currentKitchenRecipe = value;
    }

    public KitchenModelStates State {
      get => this._state;
      private set {
        this._state = value;

        // Every state change re-evaluates pausing: the order runs only while a machine is being
        // played, so Order must be non-null whenever State is assigned.
        this.Order.SetPaused( !(this._state == KitchenModelStates.PlayingMachine) );
      }
    }
    
    /// <summary>
    /// True when the ingredients just reported by the machine cover every ingredient still marked
    /// uncooked, meaning this batch completes the recipe. Example: uncooked {A, B} with cooked [A,
    /// B] gives true, with [A] gives false; an empty uncooked set gives true.
    /// </summary>
    private bool IsRecipeAlmostCooked =>
      this.CurrentKitchenRecipe != null
      && this._cookedIngredientIds != null &&
      this.CurrentKitchenRecipe.NotCookedIngredients.All( nci => this._cookedIngredientIds.Contains( nci.Ingredient.Id ) );

    /// <summary>
    /// Deactivation only closes the order windows and keeps cooking progress; activation resumes an
    /// order already in progress instead of restarting it.
    /// </summary>
    public void SetActive( bool active ) {
      this.IsActive = active;

      if ( !this.IsActive ) {
        this.CloseWindows();
        return;
      };
      
      // Entering Idle pauses the order until a machine is played.
      this.State = KitchenModelStates.Idle;
      this.IsButtonBackAllowed = true;

      if ( !this._isCooking ) {
        this.StartCooking();
      }

      // While the order is cooking, the machine of the current recipe's first uncooked ingredient
      // is placed instantly with duration 0; otherwise no machine is selected.
      var machineType = this.Order.State == OrderProgressState.Cooking
        ? this.CurrentKitchenRecipe.NotCookedIngredients.FirstOrDefault().Ingredient.MachineType
        : MachineTypes.None;
      this.SetCurrentMachine( machineType );
    }

    /// <summary>
    /// Throws ArgumentException for None, and First throws when no place of that type was
    /// registered through SetKitchenPlaces.
    /// </summary>
    public Vector3 GetKitchenPlacePosition( KitchenPlaceTypes type ) {
      if ( type == KitchenPlaceTypes.None )
        throw new ArgumentException();

      var kitchenPlace = this._kitchenPlaces.First( kp => kp.Type == type );

      return kitchenPlace.Position;
	  }

		/// <summary>
		/// Only the centre place uses the machine's centred scale; every other place uses its start
		/// scale.
		/// </summary>
		public Vector3 GetKitchenPlaceScale( IMachineModel model, KitchenPlaceTypes type ) {
			if ( type == KitchenPlaceTypes.MachineCentre )
				return model.CenteredScale;

			return model.StartScale;
		}

    /// <summary>
    /// Returns false only when the kitchen is inactive, leaving the press to other handlers; when
    /// active, the press is consumed even if back is disallowed or the state ignores it. Idle
    /// leaves the order, and PlayingMachine aborts the machine and zooms back out.
    /// </summary>
    public bool HandleBackAndroid() {
      if ( !this.IsActive )
        return false;

      if ( !this.IsButtonBackAllowed )
        return true;

      switch ( this.State ) {
        case KitchenModelStates.Idle:
          this.StopCooking();
          break;

        case KitchenModelStates.PlayingMachine:
          var machine = this._machinesContainer.GetMachine( this.SelectedMachine );
          machine.SetActive( false );

          this.MoveBackToKitchen();
          break;
      }

      return true;
    }
    #region Machine handling
    private readonly MachinesContainer _machinesContainer;
    private readonly CamerasContainer _camerasContainer;
    private readonly ConfigKitchen _configKitchen;
    private readonly WindowsSpawner _windowsSpawner;
    private readonly KitchenGirlsController _kitchenGirlsController;
    /// <summary>
    /// Holds the last DOTween sequence started per machine type, so a new move can kill it first.
    /// </summary>
    private readonly Dictionary<MachineTypes, Sequence> _sequences;

    /// <summary>
    /// Camera framing read in the constructor; MoveCameraBack tweens back to it.
    /// </summary>
    private readonly Vector3 _kitchenCameraStartPosition;
    private readonly float _kitchenCameraStartSize;
    private KitchenModelStates _state;

    private IWindowModel _windowOrderTime;
    private KitchenBackWindowModel _windowKitchenBack;
    private ProgressOrderWindowModel _windowOrderProgress;
    private CookedOrderWindowModel _cookedOrderWindow;
    private StickersWindowModel _stickerWindow;
    private MagicWindowModel _magicWindow;
    private CookedIngredientWindowModel _windowCookedIngredient;
    private CookedRecipeWindowModel _windowCookedRecipe;

    /// <summary>
    /// Set by StartCooking and cleared when the order is left or given to the guest, so
    /// SetActive(true) resumes rather than restarts an order.
    /// </summary>
    private bool _isCooking;
    private IKitchenRecipe _currentKitchenRecipe;
    /// <summary>
    /// Ingredient ids from the last machine run, held between OnCookedIngredients and the closing
    /// of the result window.
    /// </summary>
    private List<IngredientId> _cookedIngredientIds;
    private KitchenPlace[] _kitchenPlaces;
    private Sound _orderCompleteInKitchen;


    /// <summary>
    /// Update-phase checks run in this order: machine clicks, cooked results, result-window
    /// closing, then the kitchen girls.
    /// </summary>
    protected override void Updating() {
      this.CheckCkickedMachine();
      this.CheckCookedIngredient();
      this.CheckCookedIngredientWindow();

      this._kitchenGirlsController.Update();
    }

    /// <summary>
    /// Late-phase checks handle the give-to-guest button, recipe clicks and the on-screen back
    /// button.
    /// </summary>
    protected override void LateUpdating() {
      this.CheckCookedOrderWindow();
      this.CheckClickedRecipe();
      this.CheckWindowBackClicked();
    }

    /// <summary>
    /// Pauses and drops the order; StopCooking itself closes no windows.
    /// </summary>
    private void StopCooking() {
      this._isCooking = false;

      if ( this.Order == null )
        return;
      
      this.Order.SetPaused( true );
      this.Order = null;
    }

    /// <summary>
    /// Reacts to a recipe click in the progress window only in Idle; in any other state the click
    /// is reset so it is not acted on later.
    /// </summary>
    private void CheckClickedRecipe() {
      if ( this._windowOrderProgress == null )
        return;

      var clickedRecipeProperty = this._windowOrderProgress.ClickedKitchenRecipe;

      if ( this.State != KitchenModelStates.Idle ) {
        clickedRecipeProperty.Reset();
        return;
      }

      if ( clickedRecipeProperty.Value == null 
        || clickedRecipeProperty.Value.IsCooked
        || this.IsRecipeBlockedByTutorial( clickedRecipeProperty.Value.Recipe.Id ) )
        return;

      // A second click on the current recipe zooms into its machine, but only when the property
      // reports a fresh change.
      if ( clickedRecipeProperty.Value == this.CurrentKitchenRecipe ) {
        if ( !clickedRecipeProperty.IsChanged )
          return;

        clickedRecipeProperty.Reset();
        this.State = KitchenModelStates.MovingMachineToCentre;
        this.MoveCameraToMachine();
        return;
      }

      // A different recipe becomes current, and its next machine slides onto the table over
      // DurationMachineChanging.
      clickedRecipeProperty.Reset();
      this.CurrentKitchenRecipe = clickedRecipeProperty.Value;
      this.SetCurrentMachine( this.CurrentKitchenRecipe.GetNextMachineType, this._configKitchen.DurationMachineChanging );
    }

    /// <summary>
    /// Routes the on-screen back button through HandleBackAndroid, so both back inputs share one
    /// state switch.
    /// </summary>
    private void CheckWindowBackClicked() {
      if ( this._windowKitchenBack == null || !this.IsButtonBackAllowed )
        return;

      if ( !this._windowKitchenBack.IsButtonBackClicked )
        return;

      this.HandleBackAndroid();
    }

    /// <summary>
    /// In Idle, a click on the selected machine zooms the camera onto it unless the tutorial
    /// restricts the current recipe.
    /// </summary>
    private void CheckCkickedMachine() {
      if ( this.State != KitchenModelStates.Idle || this.SelectedMachine == MachineTypes.None )
        return;

      var machine = this._machinesContainer.GetMachine( this.SelectedMachine );

      if ( machine == null || !machine.IsClicked || this.IsRecipeBlockedByTutorial( this._currentKitchenRecipe.Recipe.Id ) )
        return;

      this.State = KitchenModelStates.MovingMachineToCentre;
      this.MoveCameraToMachine();
    }

    /// <summary>
    /// While a machine is played, a non-null CookedIngredients result ends the run;
    /// OnCookedIngredients leaves PlayingMachine, so the result is taken once.
    /// </summary>
    private void CheckCookedIngredient() {
      if ( this.State != KitchenModelStates.PlayingMachine )
        return;

      var machine = this._machinesContainer.GetMachine( this.SelectedMachine );

      if ( machine.CookedIngredients == null )
        return;

      this.OnCookedIngredients( machine.CookedIngredients.Select( i => i.Id ).ToList() );
    }

    /// <summary>
    /// In MachineCooked, waits for whichever result window OnCookedIngredients opened to close
    /// before marking the ingredients cooked.
    /// </summary>
    private void CheckCookedIngredientWindow() {
      if ( this.State != KitchenModelStates.MachineCooked )
        return;

      if ( this._windowCookedIngredient != null && this._windowCookedIngredient.State == WindowStates.Closed ) {
        this._windowCookedIngredient = null;
        this.SetIngredientCooked();
        return;
      }

      if ( this._windowCookedRecipe != null && this._windowCookedRecipe.State == WindowStates.Closed ) {
        this._windowCookedRecipe = null;
        this.SetIngredientCooked();
        return;
      }
    }

    /// <summary>
    /// When the guest button is pressed, the order is handed over, the remaining windows close, and
    /// _isCooking is cleared so the next activation starts a new order.
    /// </summary>
    private void CheckCookedOrderWindow() {
      if ( this._cookedOrderWindow == null || !this._cookedOrderWindow.IsGiveOrderToGuestButtonClicked )
        return;

      this._cookedOrderWindow.Close();
      this._cookedOrderWindow = null;

      this.Order.GiveToGuest();
      this.CloseWindows();
      this._isCooking = false;
    }

    /// <summary>
    /// Stops the machine and stores the ids; a batch that completes the recipe opens the recipe
    /// window, otherwise the first cooked id is shown in the ingredient window.
    /// </summary>
    private void OnCookedIngredients( List<IngredientId> ingredientIds ) {
      this._machinesContainer.GetMachine( this.SelectedMachine ).SetActive( false );

      this._cookedIngredientIds = ingredientIds;

      if ( this.IsRecipeAlmostCooked ) {
        this._windowCookedRecipe = this._windowsSpawner
          .CreateWithData<CookedRecipeWindowController, CookedRecipeWindowData>( new CookedRecipeWindowData( this.CurrentKitchenRecipe.Recipe.Id ) )
          .Model;
      }
      else {
        this._windowCookedIngredient = this._windowsSpawner
          .CreateWithData<CookedIngredientWindowController, CookedIngredientWindowData>( new CookedIngredientWindowData( ingredientIds[0] ) )
          .Model;
      }

      this.State = KitchenModelStates.MachineCooked;
    }

    /// <summary>
    /// Resets every machine to its start place and spawns the order windows; the magic window
    /// ignores the back button.
    /// </summary>
    private void StartCooking() {
      this._isCooking = true;

      this.Order.StartCooking();
      this.CurrentKitchenRecipe = null;

      this._stickerWindow = this._windowsSpawner.Create<StickersWindowController>().Model;

      this.SetCurrentRecipe();

      foreach ( var machine in this._machinesContainer.Machines ) {
        machine.SetActive( false );
        machine.StickersWindow = this._stickerWindow;
        // Compares against the selection left over from before StartCooking, since SelectedMachine
        // is cleared only after this loop.
        machine.CanBeClicked =  machine.MachineType == this.SelectedMachine;
        this.MoveMachineTo( machine.MachineType, KitchenPlaceTypes.MachineStart );
      }

      // Clearing the selection makes the SetCurrentMachine call in SetActive move a non-None
      // machine onto the table instead of taking the same-machine branch.
      this.SelectedMachine = MachineTypes.None;

      this._windowOrderProgress = this._windowsSpawner.CreateWithData<ProgressOrderWindowController, ProgressOrderWindowData>( new ProgressOrderWindowData( this.Order ) )
        .Model;

      this._windowOrderTime = this._windowsSpawner.CreateWithData<Ui.OrderTimeWindow.OrderTimeWindowController, Ui.OrderTimeWindow.OrderTimeWindowData>( new Ui.OrderTimeWindow.OrderTimeWindowData( this.Order ) )
        .WindowModel;

      this._magicWindow = this._windowsSpawner.Create<MagicWindowController>( WindowPrefabNames.KitchenMagicWindow ).Model;
      this._magicWindow.SetCanBeClosedWithBack( false );

      this._windowKitchenBack = this._windowsSpawner.Create<KitchenBackWindowController>().Model;
    }

    /// <summary>
    /// Keeps an uncooked current recipe; otherwise takes the order's first uncooked recipe, or null
    /// when all are cooked.
    /// </summary>
    private void SetCurrentRecipe() {
      if ( this.CurrentKitchenRecipe != null && !this.CurrentKitchenRecipe.IsCooked )
        return;

      this.CurrentKitchenRecipe = this.Order.KitchenRecipes.FirstOrDefault( r => !r.IsCooked );
    }

    /// <summary>
    /// Reached when the camera zoom or the centre move finishes; the PlayingMachine state unpauses
    /// the order, and the progress window is hidden during play.
    /// </summary>
    private void PlayMachine() {
      this.State = KitchenModelStates.PlayingMachine;

      var machine = this._machinesContainer.GetMachine( this.SelectedMachine );
      machine.SetRecipe( this.CurrentKitchenRecipe );
      machine.SetActive( true );

      this._windowOrderProgress.IsActive = false;
    }

    /// <summary>
    /// A finished recipe zooms back out, and OnRecipeCooked runs when the camera arrives; an
    /// unfinished one swaps straight to the machine of its next uncooked ingredient at the centre
    /// and plays it.
    /// </summary>
    private void SetIngredientCooked() {
      this._cookedIngredientIds.ForEach( i => this.CurrentKitchenRecipe.SetIngredientCooked( i ) );
      this._cookedIngredientIds = null;

      if ( this.CurrentKitchenRecipe.IsCooked ) {
        this.SetCurrentRecipe();
        this.MoveBackToKitchen();
      } else {
        this.SetCurrentMachineAtCentre( this.CurrentKitchenRecipe.NotCookedIngredients.FirstOrDefault().Ingredient.MachineType, this._configKitchen.DurationMachineChanging );
      }
    }

    /// <summary>
    /// The selected machine returns to the table over the camera zoom duration, so both moves end
    /// together.
    /// </summary>
    private void MoveBackToKitchen() {
      this.MoveCameraBack();
      this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineOnTable, this._configKitchen.DurationCameraZooming );
      this._windowOrderProgress.IsActive = true;
    }

    /// <summary>
    /// Also runs after a back press during play; if the first uncooked ingredient's machine is the
    /// one already selected, SetCurrentMachine just returns it to Idle and resets it.
    /// </summary>
    private void OnRecipeCooked() {
      this.SetCurrentRecipe();

      // No uncooked recipe left means the order is done: stickers are detached, the back window
      // closes and the cooked order window waits for the guest button.
      if ( this.CurrentKitchenRecipe == null ) {
        this._orderCompleteInKitchen.Play();
        this._machinesContainer.Machines.ForEach( m => m.StickersWindow = null );

        this.SetCurrentRecipe();

        this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineOnTable, this._configKitchen.DurationMachineChanging );

        this.State = KitchenModelStates.OrderIsReady;

        this.CloseBackWindow();

        this._windowOrderProgress.SetOrderReady();
        this._cookedOrderWindow = this._windowsSpawner.Create<CookedOrderWindowController>().Model;

        return;
      }

      var machineType = this.CurrentKitchenRecipe.NotCookedIngredients.FirstOrDefault().Ingredient.MachineType;

      this.SetCurrentMachine( machineType, this._configKitchen.DurationMachineChanging );
    }

    /// <summary>
    /// With duration 0, the move completes synchronously and OnCurrentMachineSet runs inside
    /// MoveMachineTo, so the ChangingMachines state set just before it is replaced by Idle at once.
    /// </summary>
    private void SetCurrentMachine( MachineTypes machine, float duration = 0 ) {
      // Reselecting the current machine skips all movement and only makes it clickable again and
      // resets it.
      if ( this.SelectedMachine == machine ) {
				this.OnCurrentMachineSet();

				var m = this._machinesContainer.GetMachine( this.SelectedMachine );
				m.Reset();

				return;
      }

      // The outgoing machine hides over the same duration and stops accepting clicks.
      if ( this.SelectedMachine != MachineTypes.None ) {
        this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineHidden, duration );
        this._machinesContainer.GetMachine( this.SelectedMachine ).CanBeClicked = false;
      }

      this.SelectedMachine = machine;

      if ( this.SelectedMachine == MachineTypes.None )
        return;
      
      // An animated change first snaps the new machine to its start place, so it slides from there
      // to the table.
      if ( duration > 0 )
        this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineStart );

      this.State = KitchenModelStates.ChangingMachines;
      this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineOnTable, duration, this.OnCurrentMachineSet );
    }

    private void OnCurrentMachineSet() {
      this.State = KitchenModelStates.Idle;
      this._machinesContainer.GetMachine( this.SelectedMachine ).CanBeClicked = true;
    }

    /// <summary>
    /// Used between ingredients of one recipe while zoomed in: the next machine snaps to its start
    /// place, slides to the centre, and PlayMachine starts it on arrival.
    /// </summary>
    private void SetCurrentMachineAtCentre( MachineTypes machineType, float duration ) {
      
      if ( this.SelectedMachine != MachineTypes.None ) {
        this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineHidden, duration );
      }

      this.SelectedMachine = machineType;

      if ( this.SelectedMachine == MachineTypes.None )
        return;

      this.State = KitchenModelStates.ChangingMachineInFocus;

      this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineStart );
      this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineCentre, duration, this.PlayMachine );
    }

    /// <summary>
    /// Kills the machine's running sequence first so two tweens never drive it at once; a duration
    /// of 0 or less sets position and scale directly and invokes onComplete immediately. The
    /// kitchen girl for the machine moves with the same place and duration either way.
    /// </summary>
    private void MoveMachineTo( MachineTypes machineType, KitchenPlaceTypes placeType, float duration = 0, Action onComplete = null ) {
      this.KillSequence( machineType );

      var machine = this._machinesContainer.GetMachine( machineType );
      var targetPosition = this.GetKitchenPlacePosition( placeType );
      var targetScale = this.GetKitchenPlaceScale( machine, placeType );

			// Start and centre placements reset the machine before it moves.
			if ( placeType == KitchenPlaceTypes.MachineStart || placeType == KitchenPlaceTypes.MachineCentre )
				machine.Reset();

			if ( duration <= 0 ) {
        machine.SetPosition( targetPosition );
        machine.SetScale( targetScale );

        if ( onComplete != null ) {
          onComplete();
				}
      }
      else {
        var sequence = this.GetMachineSequence( machine, targetPosition, targetScale, duration, onComplete );
        this.AddSequence( machineType, sequence );
      }

      this._kitchenGirlsController.Model.MoveGirl( machineType, placeType, duration );
    }

    /// <summary>
    /// Position and scale tweens are both inserted at time 0, so they run side by side and
    /// onComplete fires once both finish.
    /// </summary>
    private Sequence GetMachineSequence( IMachineModel machine, Vector3 targetPosition, Vector3 targetScale, float duration, Action onComplete ) {
        Sequence sequence = DOTween.Sequence();
        var tweenPosition = DOTween.To( () => machine.Position, machine.SetPosition, targetPosition, duration );
        var tweenScale = DOTween.To( () => machine.Scale, machine.SetScale, targetScale, duration );

        sequence.Insert( 0, tweenPosition );
        sequence.Insert( 0, tweenScale );

        sequence.OnComplete( () => {
          if ( onComplete != null ) {
            onComplete();
          }
        } );

        return sequence;
    }

    /// <summary>
    /// Camera and machine move over the same DurationCameraZooming; only the camera tween's
    /// completion starts PlayMachine.
    /// </summary>
    private void MoveCameraToMachine() {
			this.State = KitchenModelStates.MovingCameraToMachine;
      this._machinesContainer.GetMachine( this.SelectedMachine ).CanBeClicked = false;

      var cameraFocusedModel = this._camerasContainer.GetCameraModelOfType( CameraTypes.KitchenFocusedOnMachine );

      this.MoveKitchenCamera( cameraFocusedModel.Position.Value, cameraFocusedModel.OrthographicSize.Value, this._configKitchen.DurationCameraZooming, this.PlayMachine );
      this.MoveMachineTo( this.SelectedMachine, KitchenPlaceTypes.MachineCentre, this._configKitchen.DurationCameraZooming );
    }

		private void MoveCameraBack() {
			this.State = KitchenModelStates.MovingCameraAwayFromMachine;
      this.MoveKitchenCamera( this._kitchenCameraStartPosition, this._kitchenCameraStartSize, this._configKitchen.DurationCameraZooming, this.OnRecipeCooked );
		}

		/// <summary>
		/// Tweens a 0-to-1 factor and lerps from the values read at call time; at 0.5 the camera
		/// sits halfway and its size is the mean of start and target. This tween is not stored in
		/// _sequences, so KillSequence does not stop it.
		/// </summary>
		private void MoveKitchenCamera( Vector3 targetPosition, float targetSize, float duration, Action onComlete = null ) {
      var kitchenCamera = this._camerasContainer.GetCameraModelOfType( CameraTypes.Kitchen );

			var startPosition = kitchenCamera.Position.Value;
			var startSize = kitchenCamera.OrthographicSize.Value;
			float value = 0;

			DOTween.To(
				() => value,
				( float v ) => {
				  value = v;
          kitchenCamera.Position.Value = Vector3.Lerp( startPosition, targetPosition, value );
          kitchenCamera.OrthographicSize.Value = Mathf.Lerp( startSize, targetSize, value );
        },
        1,
        duration
			).OnComplete(() => {
				if ( onComlete != null ) {
          onComlete();
				}
			});;
		}

		/// <summary>
		/// Replaces the stored sequence, killing the previous one if it is still active.
		/// </summary>
		private void AddSequence( MachineTypes machineType, Sequence sequence ) {
			if ( !this._sequences.ContainsKey( machineType ) ) {
				this._sequences.Add( machineType, sequence );
				return;
			}
			
			var seq = this._sequences[machineType];
			
			if ( seq != null && seq.IsActive() ) {
				seq.Kill();
			}

			this._sequences[machineType] = sequence;
		}

		/// <summary>
		/// Leaves the killed sequence in the dictionary; AddSequence later overwrites it.
		/// </summary>
		private void KillSequence( MachineTypes machineType ) {
			if ( !this._sequences.ContainsKey( machineType ) )
				return;

			var seq = this._sequences[machineType];

			if ( seq != null && seq.IsActive() ) {
				seq.Kill();
			}
		}

		#endregion

    /// <summary>
    /// None disables the tutorial filter; otherwise every recipe except TutorialAllowedRecipe is
    /// blocked.
    /// </summary>
    private bool IsRecipeBlockedByTutorial( RecipeId recipeId ) {
      if ( this.TutorialAllowedRecipe == RecipeId.None )
        return false;

      return this.TutorialAllowedRecipe != recipeId;
    }

    /// <summary>
    /// Closes the progress, order-time, back, magic and sticker windows and nulls their fields, so
    /// the per-frame checks that test them stop.
    /// </summary>
    private void CloseWindows() {
      if ( this._windowOrderProgress != null ) {
        this._windowOrderProgress.Close();
        this._windowOrderProgress = null;
      }

      if (this._windowOrderTime != null) {
        this._windowOrderTime.Close();
        this._windowOrderTime = null;
      }

      this.CloseBackWindow();
      this.CloseMiniGameFreezeMagic();
      this.CloseStickersWindow();
    }

    private void CloseBackWindow() {
      if ( this._windowKitchenBack == null )
        return;

      this._windowKitchenBack.Close();
      this._windowKitchenBack = null;
    }

    private void CloseMiniGameFreezeMagic() {
      if ( this._magicWindow == null )
        return;

      this._magicWindow.Close();
      this._magicWindow = null;
    }

    private void CloseStickersWindow() {
      if ( this._stickerWindow == null )
        return;

      this._stickerWindow.Close();
      this._stickerWindow = null;
    }
  }
}
