/*
 * One room's entry in the upgrade picker. It shows the room preview, name and upgrade level marks,
 * and exposes a click flag that lasts one pass and is read by its parent view. The flag is raised
 * by the Button's click listener added in Awake and cleared at each DoUpdate.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    [RequireComponent(typeof(Button))]
    public class UpgradeRoomButton : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Button _buttonInteractible;
        [SerializeField]
        private RoomTypes _room;
        [SerializeField]
        private Image _roomPreview;
        [SerializeField]
        private Text _roomName;
        [SerializeField]
        private GameObject _level1Upgrade;
        [SerializeField]
        private GameObject _level2Upgrade;

        public bool IsClicked { get; private set; }
        public RoomTypes Room => _room;
        public Vector3 UpgradeButtonPosition => transform.position;
        /// <summary>
        /// Reads and writes the interactable state of the serialized button field. That state is
        /// set separately from the required Button component whose clicks are listened to.
        /// </summary>
        public bool ButtonInteractible { get => _buttonInteractible.interactable; set => _buttonInteractible.interactable = value; }

        public override void DoUpdate()
        {
            base.DoUpdate();
            IsClicked = false;
        }

        public void SetRoomPreviewSprite(Sprite preview)
        {
            _roomPreview.sprite = preview;
        }

        public void SetRoomName(string roomName)
        {
            _roomName.text = roomName;
        }

        public void SetRoomUpgradeLevel(int upgradeLevel)
        {
            // Levels 0 and 1 show no marks, level 2 shows the first and level 3 shows both. Any
            // other value leaves the marks as they were.
            switch (upgradeLevel)
            {
                case 0:
                case 1:
                    _level1Upgrade.SetActive(false);
                    _level2Upgrade.SetActive(false);
                    break;
                case 2:
                    _level1Upgrade.SetActive(true);
                    _level2Upgrade.SetActive(false);
                    break;
                case 3:
                    _level1Upgrade.SetActive(true);
                    _level2Upgrade.SetActive(true);
                    break;
            }
        }

        private void OnButtonClicked()
        {
            IsClicked = true;
        }

        private void Awake()
        {
            var button = GetComponent<Button>();
            // RequireComponent ensures a Button is present to attach this listener to.
            button.onClick.AddListener(OnButtonClicked);
        }
    }
}
