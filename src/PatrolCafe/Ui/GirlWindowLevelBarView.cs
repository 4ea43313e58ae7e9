/*
 * Renders a GirlWindowLevelBar into level texts, a slider, and a choice between the next-level and
 * maxed-out objects.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class GirlWindowLevelBarView : MonoBehaviour
    {
        [SerializeField]
        private Text _currentLevel;
        [SerializeField]
        private Text _nextLevel;
        [SerializeField]
        private GameObject _nextLevelObj;
        [SerializeField]
        private GameObject _maxedOutObj;
        [SerializeField]
        private Slider _progressBar;

        public void Init(GirlWindowLevelBar levelBar)
        {
            var isMaxedOut = levelBar.IsMaxedOut;
            _currentLevel.text = levelBar.CurrentLevel.ToString();
            _nextLevel.text = levelBar.NextLevel.ToString();
            // Exactly one of the two objects is active. The next-level text is still written while
            // it is hidden.
            _nextLevelObj.SetActive(!isMaxedOut);
            _maxedOutObj.SetActive(isMaxedOut);
            // A Slider clamps its value to its own min/max range, so progress above the maximum
            // shows as a full bar.
            _progressBar.value = levelBar.Progress;
        }
    }
}
