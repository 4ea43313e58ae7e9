/*
 * Debug panel that lists every RoomTypes value with a label and a button row, and forwards a
 * clicked row's request as Type and RoomState. Each frame, DoUpdate copies any pending request
 * from the rows and clears those rows, and DoLateUpdate clears RoomState. Readers must therefore
 * check between those two calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugRoomsView : BaseViewMonoBehaviour
    {
        [SerializeField] private GameObject _roomButtonsPrefab;
        [SerializeField] private Text _roomLablePrefab;
        [SerializeField] private Transform _roomsButtonsContent;
        [SerializeField] protected Transform _roomsLablesContent;

        private readonly List<DebugRoomsButtons> _debugRoomsButtons = new List<DebugRoomsButtons>();

        public RoomTypes Type { get; private set; }
        public DebugRoomState RoomState { get; private set; }

        public void Init()
        {
            // Creates rows in enum declaration order. Labels go into a separate container, so a
            // row and its label line up only through creation order.
            foreach (RoomTypes roomTypes in Enum.GetValues(typeof(RoomTypes)).Cast<RoomTypes>())
            {
                var debugRoomsButton = Instantiate(_roomButtonsPrefab, _roomsButtonsContent).GetComponent<DebugRoomsButtons>();
                var roomLabel = Instantiate(_roomLablePrefab, _roomsLablesContent);
                roomLabel.text = roomTypes.ToString();
                debugRoomsButton.Type = roomTypes;
                _debugRoomsButtons.Add(debugRoomsButton);
            }
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            foreach (var debugRoomsButton in _debugRoomsButtons)
            {
                // Rows with no request are skipped so they cannot overwrite a request already
                // copied this frame.
                if (debugRoomsButton.RoomState == DebugRoomState.None)
                {
                    continue;
                }

                // If several rows have requests in one frame, each overwrites the previous one,
                // leaving the last row in the list.
                Type = debugRoomsButton.Type;
                RoomState = debugRoomsButton.RoomState;
                // Resets that row to None right after its request is copied, so each request is
                // reported once.
                debugRoomsButton.DoUpdate();
            }
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            // Type is not cleared here, so it keeps the last requested room until another request
            // arrives.
            RoomState = DebugRoomState.None;
            foreach (var debugRoomsButton in _debugRoomsButtons)
            {
                debugRoomsButton.DoLateUpdate();
            }
        }
    }
}
