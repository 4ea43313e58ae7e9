/*
 * Quest action that enables or disables camera movement from its config flag in Start and
 * completes at once, so its update methods have nothing to do.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.Input;

namespace PatrolCafe.Quests
{
    public class QuestActionCameraSetActive : BaseQuestAction<ConfigQuestActionCameraSetActive>
    {
        private readonly InputModel _inputModel;

        public QuestActionCameraSetActive( BaseConfigQuestAction configQuestAction, InputModel inputModel) : base( configQuestAction )
        {
            _inputModel = inputModel;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            // Writes to the shared input model, so the setting outlives this action.
            _inputModel.CanMoveCamera = ConfigQuestAction.Active;
            IsCompleted = true;
        }

        public override void Update()
        {

        }

        public override void LateUpdate()
        {

        }

    }
}
