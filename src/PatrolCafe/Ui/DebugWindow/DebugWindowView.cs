/*
 * Holds the debug panel's serialized widgets and exposes their state to a controller as read-only
 * properties. Most outputs forward to sub-views: the quest browser, rooms, order, girls, machines
 * and money panels. For the quest and money panels, a value set by a click lasts until that
 * panel's next DoUpdate.
 */
using System;
using System.Collections.Generic;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugWindowView : BaseWindowView
    {
        [SerializeField]
        private Button _buttonShow;
        [SerializeField]
        private CanvasGroup _buttonShowCanvasGroup;
        [SerializeField]
        private Button _buttonHide;

        [SerializeField]
        private GameObject _root;

        [Space][SerializeField]
        private int _startRootIndex;

        [Space][SerializeField]
        private Button _buttonCookIngredient;
        [SerializeField]
        private Button _buttonCookRecipe;
        [SerializeField]
        private Button _buttonCookOrder;

        [Space][SerializeField]
        private DebugWindowQuestView _debugWindowQuestView;
        [SerializeField]
        private DebugRoomsView _debugRoomsView;
        
        [Space][SerializeField]
        private Button _buttonTestMachines;

        [Space][SerializeField]
        private Dropdown _ingredientSelectorDropdown;
        [SerializeField]
        private Button _ingredientAddButton;
        [SerializeField]
        private Button _ingredientSubstractButton;
        [SerializeField]
        private InputField _mutateIngredientsCountField;

        [Space][SerializeField]
        private DebugOrderView _debugOrderView;

        [SerializeField]
        private Button _buttonGuestsImmediateMoving;
        
        [SerializeField]
        private Button _buttonUnlockAllClothes;
        
        [SerializeField]
        private Button _buttonSpawnGuestCharacter;
        
        [Space][SerializeField]
        private DebugWindowGirlsView _debugGirlsView;
        [SerializeField]
        private DebugWindowMachinesView _debugMachinesView;

	    [Space]
	    [SerializeField]
	    private DebugMoneyView _debugMoneyView;

        private GameObject _currentRoot;

        /// <summary>
        /// Switching roots hides the previous one first, so at most one root set through here is
        /// active. A null value fails at the SetActive call.
        /// </summary>
        private GameObject CurrentRoot
        {
            get => _currentRoot;
            set
            {
                if (_currentRoot != null)
                    _currentRoot.SetActive(false);

                _currentRoot = value;
                _currentRoot.SetActive(true);
            }
        }

        public RootTypes RootType { get; set; }

        /// <summary>
        /// Room state and room type come straight from the rooms sub-view.
        /// </summary>
        public DebugRoomState RoomState => _debugRoomsView.RoomState;

        public RoomTypes RoomType => _debugRoomsView.Type;

        public bool IsClickedCookIngredientButton { get; private set; }
        public bool IsClickedCookRecipeButton { get; private set; }
        public bool IsClickedCookOrderButton { get; private set; }
        public bool IsClickedTestMachinesButton { get; private set; }
        public bool IsAddIngredientButtonClicked { get; private set; }
        public bool IsSubIngredientButtonClicked { get; private set; }
        public bool IsGuestsImmediateMovingButtonClicked { get; private set; }
        public bool IsUnlockAllClothesButtonClicked { get; private set; }
        public bool IsSpawnGuestCharacterButtonClicked { get; private set; }

        /// <summary>
        /// Empty unless a quest was clicked since the quest view's last DoUpdate.
        /// </summary>
        public QuestInfo SelectedQuestInfo => _debugWindowQuestView.SelectedQuestInfo;

        /// <summary>
        /// The dropdown index maps straight into ingredientIds, so the list must hold ingredients
        /// in the dropdown's option order.
        /// </summary>
        public IngredientId SelectedIngredient => ingredientIds[_ingredientSelectorDropdown.value];

        /// <summary>
        /// Convert.ToInt32 throws FormatException for text that is not an integer, including an
        /// empty field. It throws OverflowException for values beyond the int range.
        /// </summary>
        public int AddIngredientsCount => Convert.ToInt32(_mutateIngredientsCountField.text);

        public bool IsButtonCompleteCurrentQuestClicked => _debugWindowQuestView.IsButtonCompleteCurrentQuestClicked;

        /// <summary>
        /// The remake flag and the selected recipe names come straight from the order sub-view.
        /// </summary>
        public bool IsButtonRemakeOrderClicked => _debugOrderView.IsButtonRemakeOrderClicked;

        public IEnumerable<string> SelectedRecipes => _debugOrderView.SelectedRecipes;

        /// <summary>
        /// Girl and machine toggles report through their views' ChangableProperty, which is filled
        /// in DoLateUpdate after a toggle changes.
        /// </summary>
        public ChangableProperty<Girls> ToggledGirl => _debugGirlsView.ToggledEntity;

        public ChangableProperty<MachineTypes> ToggleMachine => _debugMachinesView.ToggledEntity;

	    /// <summary>
	    /// Zero when no money button was clicked since the money view's last DoUpdate; otherwise
	    /// 10, 100 or 1000.
	    /// </summary>
	    public int MoneyAddCount => _debugMoneyView.AddCount;

	    public bool IsButtonMoneyZeroClicked => _debugMoneyView.IsButtonZeroClicked;

        private List<IngredientId> ingredientIds;
    }
}
