/*
 * Quest model with an id, a Start call and completed, rejected and ready-to-save flags.
 */
using DRARITEC.MVC;
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Quests
{
    public interface IQuest : IModel
    {
        bool IsCompleted { get; }
        bool IsRejected { get; }
        bool IsReadyToSaveProgress { get; }

        QuestIds Id { get; }

        void Start();
    }
}
