/*
 * Dynamic tutorial that runs when a guest shows an order the player lacks magic ingredients for.
 * Update checks the guest each frame. While the guest is showing such an order, a dialog is
 * started once. When the dialog completes, a tutorial fader is opened that focuses the take-order
 * window's reject button. LateUpdate marks the tutorial completed and closes the fader once the
 * guest has finished eating. The dialog and the fader are stored in fields, which keeps the two
 * update passes in step.
 */
namespace PatrolCafe.DynamicTutorial
{
    using Cafe.Guests;
    using Config;
    using Config.Quests;
    using Kitchen;
    using PlayerProgress;
    using Quests;
    using System;
    using Ui;
    using Orders;
    using System.Linq;

    public class IngredientsLackDynamicTutorial : IDynamicTutorial
    {
        private readonly IGuestsModel _guestsModel;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly Config.ConfigLackIngredientsTutorial _config;
        private readonly QuestActionFactory _questActionFactory;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly WindowsContainer _windowsContainer;

        private IQuestAction _currentDialog;
        private TutorialFaderWindowModel _tutorialFader;

        public IngredientsLackDynamicTutorial(IGuestsModel guestsModel,
            Config.ConfigLackIngredientsTutorial config,
            QuestActionFactory questActionFactory, 
            MagicIngredientsProgress magicIngredientsProgress,
            WindowsSpawner windowsSpawner,
            WindowsContainer windowsContainer)
        {
            _guestsModel = guestsModel;
            _config = config;
            _questActionFactory = questActionFactory;
            _magicIngredientsProgress = magicIngredientsProgress;
            _windowsSpawner = windowsSpawner;
            _windowsContainer = windowsContainer;

            // Starts active. The container can turn it off through SetIsActiveTutorial.
            IsActive = true;
        }

        public DynamicTutorials DynamicTutorial { get => DynamicTutorials.IngredientsLack; }

        /// <summary>
        /// The current guest. It can be null, and each check guards against that.
        /// </summary>
        public Cafe.Guests.IGuest Character => _guestsModel.GuestCharacter;
        public bool IsCompleted { get; private set; }
        public bool IsActive { get; set; }

        public void Update()
        {
            if (!IsActive)
            {
                return;
            }

            UpdateDialog();
            CheckOrder();
        }

        public void LateUpdate()
        {
            if (!IsActive)
            {
                return;
            }

            LateUpdateDialog();
            LateCheckOrder();
        }

        private void CheckOrder()
        {
            if(Character == null)
            {
                return;
            }

            // Only a guest who is showing an order with too few magic ingredients triggers the
            // tutorial.
            if (Character.State != GuestStates.ShowingOrder || HasEnoughMagicIngredients())
            {
                return;
            }

            // The dialog is created once and then reused. Each later frame only checks whether it
            // has completed.
            if(_currentDialog == null)
            {
                TryOpeningDialog();
            }

            // The fader opens after the dialog finishes. The null check keeps it from being
            // created again each frame.
            if ((_currentDialog.IsCompleted) && _tutorialFader == null)
            {
                var takeOrderWindow = _windowsContainer.GetWindow<TakeOrderWindowController>().Model;
                
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.RejectOrderButton);
                _tutorialFader.FocusWorldPosition.Value = takeOrderWindow.RejectOrderButtonPosition;
            }
        }

        private void LateCheckOrder()
        {
            // Completion requires the fader to have been shown. A guest who finishes eating
            // without it does not complete the tutorial.
            if(_tutorialFader == null || Character == null || Character.State != GuestStates.FinishedEating)
            {
                return;
            }

            IsCompleted = true;

            CloseFader();
        }

        private bool HasEnoughMagicIngredients()
        {
            // Only magic recipes count. If the order has none, All returns true and the tutorial
            // is not triggered.
            var orderMagicRecipes = Character.Order.Recipes.Where(r => r.IsMagicRecipe);

            return orderMagicRecipes.All(mr => 
            {
                // Each ingredient's required count must not exceed the owned count. For example,
                // needing 3 while owning 2 makes this false.
                return mr.MagicIngredients.All(i => i.Count <= _magicIngredientsProgress.GetIngredientsCount(i.Ingredient.Id));

            });
        }

        private void CloseFader()
        {
            if(_tutorialFader == null)
            {
                return;
            }

            _tutorialFader.Close();
            _tutorialFader = null;
        }

        private void UpdateDialog()
        {
            if(_currentDialog == null)
            {
                return;
            }

            _currentDialog.Update();
        }

        private void LateUpdateDialog()
        {
            if(_currentDialog == null)
            {
                return;
            }

            _currentDialog.LateUpdate();
        }

        private void TryOpeningDialog()
        {
            _currentDialog = _questActionFactory.Create(this._config.QuestActionDialogConfig.DialogConfig);
            _currentDialog.Start();
        }

        private TutorialFaderWindowModel GetTutorialFaderModel(TutorialFaderFocusScales type)
        {
            // A new fader is spawned when none exists or when the current one's state is past
            // Opened.
            if (_tutorialFader == null || _tutorialFader.State > WindowStates.Opened)
            {
                _tutorialFader = _windowsSpawner.Create<TutorialFaderWindowController>(WindowPrefabNames.TutorialFader, WindowRoots.TutorialFader).Model;
            }

            // Scale and finger visibility are applied on every call, whether the fader was reused
            // or newly created.
            var focusSetting = _config.GetFocusScale(type);
            _tutorialFader.FocusScale.Value = focusSetting.Scale;
            _tutorialFader.ShowFinger = focusSetting.ShowFinger;

            return _tutorialFader;
        }
    }
}
