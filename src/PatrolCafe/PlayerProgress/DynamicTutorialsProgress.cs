/*
 * Records which dynamic tutorials the player has finished, each at most once, and marks the part
 * changed on each new completion.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.DynamicTutorial;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    /// <summary>
    /// Данные о прогрессе динамических туторов конкретного игрока.
    /// </summary>
    public class DynamicTutorialsProgress : BaseProgressPart
    {
        [SerializeField]
        private List<DynamicTutorials> _completedTutorial = new List<DynamicTutorials>();

        public DynamicTutorialsProgress()
        { }

        public bool IsTutorialCompleted(DynamicTutorials dynamicTutorial)
        {
            return _completedTutorial.Any(t => t == dynamicTutorial);
        }
        
        /// <summary>
        /// A repeat call only logs an error; IsChanged is raised only when a new tutorial is added.
        /// </summary>
        public void SetCompleted(DynamicTutorials dynamicTutorial)
        {
            if (IsTutorialCompleted(dynamicTutorial))
            {
                Debug.LogError($"Trying to set tutorial that already completed as completed! " +
                               $"Tutorial: {dynamicTutorial}");
                return;
            }
            
            _completedTutorial.Add(dynamicTutorial);
            IsChanged = true;
        }
    }
}
