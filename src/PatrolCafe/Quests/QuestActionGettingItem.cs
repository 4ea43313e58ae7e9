/*
 * Quest action that grants a magic item and waits for the player to close the reward window. Start
 * adds the item to progress, records it in the day statistics and opens the window. Update then
 * polls the window model each frame and completes once its state is Closed.
 */
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests {
    public class QuestActionGettingItem : BaseQuestAction<ConfigQuestActionGettingItem> {
        private readonly IMagicItemsProgress _magicItemProgress;
        private readonly DayStatisticsHandler _dayStatisticsHandler;
        private readonly WindowsSpawner _windowsSpawner;
        private MagicItemRewardWindowModel _itemRewardWindowModel; 

        public QuestActionGettingItem(BaseConfigQuestAction config,
            IMagicItemsProgress magicItemsProgress, 
            WindowsSpawner windowsSpawner,
            DayStatisticsHandler dayStatisticsHandler) : base(config) 
        {
            _magicItemProgress = magicItemsProgress;
            _windowsSpawner = windowsSpawner;
            _dayStatisticsHandler = dayStatisticsHandler;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start() 
        {
            _magicItemProgress.AddItem(ConfigQuestAction.Item);
            _dayStatisticsHandler.SetMagicItem(ConfigQuestAction.Item);
            // Keeps the window's model so Update can watch it, which means Start must run before
            // Update.
            _itemRewardWindowModel = _windowsSpawner.CreateWithData<MagicItemRewardWindowController, MagicItemRewardWindowData>(
                new MagicItemRewardWindowData(ConfigQuestAction.Item)).Model;
        }

        public override void Update() {
            // Stops polling once the action has completed.
            if (IsCompleted) {
                return;
            }

            if (_itemRewardWindowModel.State == WindowStates.Closed) {
                IsCompleted = true;
            }
        }

        public override void LateUpdate()
        {
        }
    }
}
