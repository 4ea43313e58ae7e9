/*
 * Holds girls made available during the current session without touching the saved GirlsProgress.
 * Reset drops them; Merge hands each one to GirlsProgress.SetGirlAvailable.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class GirlsTempProgress : BaseTempProgress
    {
        private readonly GirlsProgress _girlsProgress;

        public GirlsTempProgress(GirlsProgress girlsProgress)
        {
            _girlsProgress = girlsProgress;
            _availableGirls = new List<Girls>();
        }

        private readonly List<Girls> _availableGirls;

        public bool IsGirlAvailable(Girls girl)
        {
            return _availableGirls.Contains(girl);
        }

        public void SetGirlAvailable(Girls girl)
        {
            // Each girl is staged at most once; a repeat only logs a warning.
            if (_availableGirls.Contains(girl))
            {
                Debug.LogWarningFormat("Can't set girl {0} available. {0} is already available", girl.ToString());
                return;
            }

            _availableGirls.Add(girl);
        }

        public override void Reset()
        {
            _availableGirls.Clear();
        }

        protected override void Merge()
        {
            // The permanent side warns and skips a girl it already has; the list itself is not
            // cleared here, that is left to Reset.
            foreach (var girl in _availableGirls)
            {
                _girlsProgress.SetGirlAvailable(girl);
            }
        }
    }
}
