/*
 * Root model for the cafe scene. It holds the guests, girls, navigation, magic, character, room,
 * table, magic-item, dressroom and new-girls subsystems, and drives them from the base-class
 * hooks: each one's Update runs from Updating and each one's LateUpdate from LateUpdating, in one
 * fixed order. It exposes the order of the guest who has ordered and forwards order pausing to the
 * guests model. When SetActive flips, it opens or closes the cafe HUD window and passes the flag
 * to the new-girls presenter.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Chars;
using PatrolCafe.Magic;
using PatrolCafe.Orders;
using PatrolCafe.Ui;
using PatrolCafe.Environment;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Cafe
{
    public class CafeModel : OldBaseModel, ICafeModel
    {
        private readonly IGuestsModel _guestsModel;
        private readonly GirlsController _girlsController;
        private readonly GirlsNavigationController _girlsNavigationController;
        private readonly IMagicsModel _magicsModel;
        private readonly WindowsSpawner _windowSpawner;
        private readonly CharacterContainer _characterContainer;
        private readonly ITablesController _tablesController;
        private readonly RoomsController _roomsController;
        private readonly ITablesCharacterController _tablesCharacterController;
        private readonly MagicItemsController _magicItemsController;
        private readonly DressroomController _dressroomController;
        private readonly NewGirlsPresenter _newGirlsPresenter;

        /// <summary>
        /// Null while the cafe is inactive. Only SetActive assigns it: it creates the window on
        /// activation, and closes and clears it on deactivation.
        /// </summary>
        private CafeHudWindowController _hud;

        public CafeModel(RoomsController roomsController, IGuestsModel guestsModel, GirlsController girlsController, GirlsNavigationController girlsNavigationController,
            IMagicsModel magicsModel, ICafeController controller,
            WindowsSpawner windowSpawner, CharacterContainer characterContainer,
            ITablesController tablesController, ITablesCharacterController tablesCharacterController,
            MagicItemsController magicItemsController, DressroomController dressroomController,
            NewGirlsPresenter newGirlsPresenter) : base(controller)
        {
            _guestsModel = guestsModel;
            _girlsController = girlsController;
            _girlsNavigationController = girlsNavigationController;
            _magicsModel = magicsModel;
            _windowSpawner = windowSpawner;
            _characterContainer = characterContainer;
            _tablesController = tablesController;
            _tablesCharacterController = tablesCharacterController;
            _roomsController = roomsController;
            _magicItemsController = magicItemsController;
            _dressroomController = dressroomController;
            _newGirlsPresenter = newGirlsPresenter;
        }

        public bool IsActive { get; private set; }
        public Environments EnvironmentType { get { return Environments.Cafe; } }

        /// <summary>
        /// Null when no guest has ordered yet; otherwise the order carried by that guest.
        /// </summary>
        public IOrder Order { get { return _guestsModel.GuestOrdered == null ? null : _guestsModel.GuestOrdered.Order; } }

        /// <summary>
        /// Goes straight to the guests model; this class keeps no pause state of its own.
        /// </summary>
        public void PauseOrder()
        {
            _guestsModel.PauseOrder();
        }

        /// <summary>
        /// Both branches are guarded by the current HUD reference, so repeated calls are harmless.
        /// Calling SetActive(true) twice creates one window, and SetActive(false) with no window
        /// open only updates the flags.
        /// </summary>
        public void SetActive(bool active)
        {
            IsActive = active;
            _newGirlsPresenter.IsActive = active;

            if (active && _hud == null)
            {
                _hud = _windowSpawner.Create<CafeHudWindowController>();
            }
            if (!active && _hud != null)
            {
                _hud.Model.Close();
                _hud = null;
            }
        }

        protected override void Updating()
        {
            // Calls run in sequence, so anything the guests model changes here is already visible
            // to the girls and later subsystems in the same pass.
            _guestsModel.Update();
            _girlsController.Update();
            _girlsNavigationController.Update();
            _newGirlsPresenter.Update();
            _magicsModel.Update();
            _characterContainer.Update();
            _roomsController.Update();
            _tablesController.Update();
            _tablesCharacterController.Update();
            _magicItemsController.Update();
            _dressroomController.Update();
        }

        protected override void LateUpdating()
        {
            // Same subsystem order as Updating.
            _guestsModel.LateUpdate();
            _girlsController.LateUpdate();
            _girlsNavigationController.LateUpdate();
            _newGirlsPresenter.LateUpdate();
            _magicsModel.LateUpdate();
            _characterContainer.LateUpdate();
            _roomsController.LateUpdate();
            _tablesController.LateUpdate();
            _tablesCharacterController.LateUpdate();
            _magicItemsController.LateUpdate();
            _dressroomController.LateUpdate();
        }
    }
}
