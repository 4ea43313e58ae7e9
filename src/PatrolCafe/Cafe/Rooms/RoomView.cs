/*
 * Scene side of one room. It owns an unlock bubble spawned from a prefab, a list of objects
 * switched on per upgrade level, a closed-room placeholder and an upgrade particle effect. Awake
 * spawns the bubble and configures the effect. The controller then feeds in the camera position,
 * unlock readiness and upgrade level, and reads back bubble clicks and positions.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Guests;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Cafe.Rooms
{
    public class RoomView : BaseViewMonoBehaviour, IRoomView
    {
        [SerializeField]
        private BaseBubblePresenter _prefabBubblePresenter;
        [SerializeField]
        private Transform _rootBubble;
        [SerializeField]
        private RoomTypes _roomType;

        /// <summary>
        /// Index i holds the object shown from upgrade level i + 1 upward; levels are cumulative.
        /// </summary>
        [SerializeField] 
        private List<GameObject> _objectsPerUpgradeLevel;
        [SerializeField] 
        private ParticleSystem _roomUpgradeFx;

        [SerializeField] 
        private float _fxDuration = 1f;

        [SerializeField] 
        private GameObject _closedRoomObject;

        [SerializeField] 
        private Sprite _unlockSprite;

        [SerializeField] 
        private Transform _roomCenter;
        
        private BaseBubblePresenter _bubblePresenter;
        private bool _isClicked;

        public Vector3 RoomPosition => _roomCenter.position;
        public Vector3 UnlockUnpgradeBubblePosition => _bubblePresenter.transform.position;
        public bool IsUnlockButtonClicked => _bubblePresenter.IsBubbleClicked;
        public RoomTypes Type => _roomType;
        public Vector3 CameraPosition { get; set; }

        private void Awake()
        {
            InitRoomBubble();
            InitializeFx();
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            _bubblePresenter.DoUpdate();
            _isClicked = false;
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            _bubblePresenter.DoLateUpdate();

            _bubblePresenter.CameraPosition = CameraPosition;
        }

        public void SetIsReadyToUnlockState(bool isReadyToUnlock)
        {
            // The bubble's active flag stands for its shown state, so ShowBubble or HideBubble is
            // called only when the state changes.
            if (_bubblePresenter.gameObject.activeSelf == isReadyToUnlock)
            { return; }

            if (isReadyToUnlock)
            {
               _bubblePresenter.ShowBubble(_unlockSprite);
            }
            else
            {
               _bubblePresenter.HideBubble();
            }
        }

        /// <summary>
        /// Level 0 leaves every upgrade object off and the closed-room object on. Level 3 turns on
        /// indices 0, 1 and 2 and hides the closed-room object. When requested, the effect starts
        /// before the objects change.
        /// </summary>
        public void SetUpgradeLevel(int upgradeLevel, bool playFx = false)
        {
            if (playFx)
            {
                PlayFx();
            }

            ResetRoom();

            if (upgradeLevel > 0)
            {
                InitRoom(upgradeLevel);
            }
        }

        private void InitializeFx()
        {
            if (_roomUpgradeFx == null)
            {
                return;
            }
            
            // The effect is set up as a one-shot of _fxDuration seconds that never starts by
            // itself, so it plays only through PlayFx.
            var mainModule = _roomUpgradeFx.main;
            
            mainModule.loop = false;
            mainModule.playOnAwake = false;
            mainModule.duration = _fxDuration;
        }

        private void PlayFx()
        {
            if (_roomUpgradeFx != null)
            {
                // Simulating to time 0 with restart rewinds the system and its children, so a
                // replay started mid-effect begins from the start.
                _roomUpgradeFx.Simulate(0, withChildren: true, restart: true);
                _roomUpgradeFx.Play();
            }
            else
            {
                Debug.LogError("Room fx does not set");
            }
        }

        private void ResetRoom()
        {
            foreach (var obj in _objectsPerUpgradeLevel)
            {
                obj.SetActive(false);
            }

            // The placeholder is toggled only for rooms with a type; when Type is None it is left
            // unchanged.
            if (_closedRoomObject != null &&
                Type != RoomTypes.None)
            {
                _closedRoomObject.SetActive(true);
            }
        }

        private void InitRoom(int upgradeLevel)
        {
            var currentLevel = upgradeLevel - 1;

            if (_closedRoomObject != null &&
                Type != RoomTypes.None)
            {
                _closedRoomObject.SetActive(false);
            }

            // When the level exceeds the number of objects, an error is logged and no upgrade
            // object is enabled, even though the closed-room object has already been hidden.
            if (currentLevel >= _objectsPerUpgradeLevel.Count)
            {
                Debug.LogErrorFormat("upgrade level higher then objects numbers : {0} ",
                                      currentLevel >= _objectsPerUpgradeLevel.Count);
                return;
            }

            for (var i = 0; i <= currentLevel; i++)
            {
                _objectsPerUpgradeLevel[i].SetActive(true);
            }
        }

        void InitRoomBubble()
        {
            // A missing root is only logged; the bubble is still instantiated.
            if(_rootBubble == null)
            {
                Debug.LogErrorFormat("There is no root point for room {0}", Type);
            }

            _bubblePresenter = Instantiate(_prefabBubblePresenter, _rootBubble);
        }
    }
}
