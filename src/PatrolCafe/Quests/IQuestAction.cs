/*
 * Quest step model with a Start call and completed and ready-to-save flags.
 */
using DRARITEC.MVC;
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Quests
{
    public interface IQuestAction : IModel
    {
        bool IsCompleted { get; }
        bool IsReadyToSaveProgress { get; }
        void Start();
    }
}
