/*
 * Carries the award and its display time in seconds to AwardWindowModel, which turns the seconds
 * into a TimeSpan.
 */
using PatrolCafe.Orders;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class AwardWindowData : BaseWindowData
    {
        public AwardWindowData(Award award, float durationSeconds)
        {
            Award = award;
            DurationSeconds = durationSeconds;
        }

        public float DurationSeconds { get; private set; }
        public Award Award { get; private set; }
    }
}
