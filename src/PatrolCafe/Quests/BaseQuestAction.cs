/*
 * Generic base for quest actions. It casts the shared config to its own type and leaves start,
 * per-update work and completion to subclasses.
 */
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Quests
{
    using DRARITEC.MVC;

    public abstract class BaseQuestAction<ConfigT> : IQuestAction, IModel where ConfigT : BaseConfigQuestAction
    {
        protected BaseQuestAction( BaseConfigQuestAction configQuestAction )
        {
            // The as cast gives null when the config is of another type.
            ConfigQuestAction = configQuestAction as ConfigT;
        }

        protected ConfigT ConfigQuestAction { get; private set; }
        public bool IsReadyToSaveProgress { get; protected set; }

        public abstract bool IsCompleted { get; protected set; }

        public abstract void Start();
        public abstract void Update();
        public abstract void LateUpdate();
    }
}
