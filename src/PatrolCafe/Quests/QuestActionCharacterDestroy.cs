/*
 * Quest action that destroys a plot character in Start and reports completion on the next Update
 * call.
 */
using PatrolCafe.Camera;
using PatrolCafe.Chars;
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Quests
{
    public class QuestActionCharacterDestroy : BaseQuestAction<ConfigQuestActionCharacterDestroy>
    {
        private readonly IMovableCamera         _movableCamera;
        private readonly PlotCharacterProvider  _plotCharacterContainer;

        private bool _started;

        public QuestActionCharacterDestroy( BaseConfigQuestAction config, PlotCharacterProvider plotCharacterContainer, CamerasContainer camerasContainer ):
            base( config )
        {
            _plotCharacterContainer = plotCharacterContainer;
            _movableCamera          = camerasContainer.MovableCamera;
        }

        public override bool IsCompleted { get; protected set; }

        /// <summary>
        /// The character is looked up from the provider by the configured character and destroyed
        /// at once.
        /// </summary>
        public override void Start()
        {
            var character = _plotCharacterContainer.GetPlotCharacter( ConfigQuestAction.Character );
            character.Destroy();

            _started = true;
        }

        /// <summary>
        /// Before Start the flag is false and nothing happens. The first call afterwards completes
        /// the action, so completion lags Start by one Update.
        /// </summary>
        public override void Update()
        {
            if( !_started || IsCompleted )
            {
                return;
            }

            IsCompleted = true;
        }

        public override void LateUpdate()
        {

        }
    }
}
