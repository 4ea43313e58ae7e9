/*
 * Renders the four FPS figures into one text block each late update and supplies the serialized
 * start delay, one second by default.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class TechnicalStatisticsView : BaseWindowView
    {
        /// <summary>
        /// Each value is left-aligned in a width of three characters, one per line with its label.
        /// </summary>
        private const string _infoFormat = "{0, -3} min\n{1, -3} max\n{2, -3} cur\n{3, -3} avg";
        
        [SerializeField] private Text _staristicText;
        [SerializeField] private float _deferredStartDelay = 1f;
        
        public int MinFPS { get; set; }
        public int MaxFPS { get; set; }
        public int CurrentFPS { get; set; }
        public int AvgFPS { get; set; }
        public float DeferredStartDelay => _deferredStartDelay;

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            
            UpdateCurrentValues();
        }
        
        private void UpdateCurrentValues()
        {
            _staristicText.text = _staristicText.text = string.Format(_infoFormat, MinFPS, MaxFPS, CurrentFPS, AvgFPS);
        }
    }
}
