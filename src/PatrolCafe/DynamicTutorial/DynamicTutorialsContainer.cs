/*
 * Runs the dynamic tutorials the player has not yet completed and records them as they finish. The
 * constructor drops tutorials the saved progress already marks as completed. Update and LateUpdate
 * are forwarded to each remaining tutorial. After each LateUpdate, finished tutorials are saved to
 * progress and removed from the list.
 */
namespace PatrolCafe.DynamicTutorial
{
    using Config.Quests;
    using DRARITEC.MVC;
    using ModestTree;
    using PlayerProgress;
    using System.Collections.Generic;
    using System.Linq;

    public class DynamicTutorialsContainer : IModel
    {
        private readonly DynamicTutorialsProgress _dynamicTutorialsProgress;

        private readonly List<IDynamicTutorial> _dynamicTutorials;

        public DynamicTutorialsContainer(DynamicTutorialsProgress dynamicTutorialsProgress, List<IDynamicTutorial> dynamicTutorials)
        {
            _dynamicTutorialsProgress = dynamicTutorialsProgress;
            // Tutorials already finished in a previous session are never updated again.
            _dynamicTutorials = dynamicTutorials.Where(t => !_dynamicTutorialsProgress.IsTutorialCompleted(t.DynamicTutorial)).ToList();
        }

        public void Update()
        {
            _dynamicTutorials.ForEach(t => t.Update());
        }

        public void LateUpdate()
        {
            _dynamicTutorials.ForEach(t => t.LateUpdate());
            CheckForCompleting();
        }

        public void SetIsActiveTutorial(DynamicTutorials dynamicTutorial, bool isActive)
        {
            // Affects every entry of that type still in the list. A tutorial that was filtered out
            // or already removed is left alone.
            _dynamicTutorials.Where(t => t.DynamicTutorial == dynamicTutorial).ForEach(t => t.IsActive = isActive);
        }

        private void CheckForCompleting()
        {
            // Saving comes before removal. Removing first would lose the completion record.
            _dynamicTutorials.Where(t => t.IsCompleted).Select(t => t.DynamicTutorial).ForEach(_dynamicTutorialsProgress.SetCompleted);
            _dynamicTutorials.RemoveAll(t => t.IsCompleted);
        }
    }
}
