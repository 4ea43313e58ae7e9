/*
 * Debug button row for one room type. Upgrade, downgrade and reset clicks each store a pending
 * request in RoomState, which stays until the next DoUpdate resets it to None. The owning rooms
 * view polls that state and calls DoUpdate to consume it.
 */
using System;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui.DebugWindow
{
    [Serializable]
    public class DebugRoomsButtons : BaseViewMonoBehaviour
    {
        [SerializeField] private Button _upgradeButton;
        [SerializeField] private Button _downgradeButton;
        [SerializeField] private Button _resetButton;
        /// <summary>
        /// Serialized so a prefab can preset it, but DebugRoomsView overwrites it for each instance
        /// in Init.
        /// </summary>
        [SerializeField] private RoomTypes _type;

        public DebugRoomState RoomState { get; private set; }

        public RoomTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public void Awake()
        {
            _upgradeButton.onClick.AddListener(OnUpgradeClick);
            _downgradeButton.onClick.AddListener(OnDowngradeClick);
            _resetButton.onClick.AddListener(OnResetClick);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            // Clears the request once the owner has read it; a click that arrives after this call
            // survives until the next one.
            RoomState = DebugRoomState.None;
        }

        private void OnUpgradeClick()
        {
            // A later click before the reset overwrites this value, so only the last of several
            // requests survives.
            RoomState = DebugRoomState.IsReadyToUpgrade;
        }

        private void OnDowngradeClick()
        {
            RoomState = DebugRoomState.IsReadyToDowngrade;
        }

        private void OnResetClick()
        {
            RoomState = DebugRoomState.IsReadyToReset;
        }
    }
}
