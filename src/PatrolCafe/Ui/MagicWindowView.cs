/*
 * Drives its magic buttons' updates and reports which girl's button was clicked. DoUpdate clears
 * the buttons' flags and resets Girl to None. DoLateUpdate picks up a clicked button's girl before
 * letting each button run its own late update.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class MagicWindowView : BaseWindowView
    {
        [SerializeField]
        private List<MagicButton> _buttons;
        [SerializeField]
        private MagicImagesProgress _magicImagesProgress;
        
        public IEnumerable<Girls> GirlsToShow => _magicImagesProgress.GirlsToShow;
        public Girls Girl { get; private set; }

        public override void DoUpdate()
        {
            base.DoUpdate();

            foreach (var button in _buttons)
            {
                button.DoUpdate();
            }
            
            Girl = Girls.None;
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            foreach (var button in _buttons)
            {
                // If several buttons are clicked in the same frame, the last one in the list wins.
                if (button.IsClicked)
                {
                    Girl = button.Girl;
                }
                
                // The click flag is read before the button's own late update runs.
                button.DoLateUpdate();
            }
        }

        public void SetMagicInfos(Girls girl, MagicUiInfo info)
        {
            _magicImagesProgress.SetMagicInfos(girl, info);
        }
    }
}
