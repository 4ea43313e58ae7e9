/*
 * Saved list of per-girl magic statuses. GetStatus returns a girl's status, adding a default one
 * if none exists, and UpdateStatus changes only existing entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class MagicProgress : BaseProgressPart
    {
        [SerializeField] private List<MagicStatus> _magicStatuses = new List<MagicStatus>();

        public MagicStatus GetStatus(Girls girl)
        {
            var status = _magicStatuses.FirstOrDefault(x => x.Girl == girl);
            if (status == null)
            {
                // Default entry: level -1 and DateTime.MinValue. Adding it does not set IsChanged.
                status = new MagicStatus(girl, -1, DateTime.MinValue);
                _magicStatuses.Add(status);
            }

            return status;
        }

        public void UpdateStatus(Girls girl, int level, DateTime startTime)
        {
            var status = _magicStatuses.FirstOrDefault(x => x.Girl == girl);
            // A girl with no entry is skipped silently, so GetStatus must have been called for her
            // first.
            if (status == null) return;
            status.Update(level, startTime);
            IsChanged = true;
        }
    }
}
