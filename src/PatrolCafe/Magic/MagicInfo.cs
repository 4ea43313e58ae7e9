/*
 * Serializable per-girl timing entry: action and cooldown lengths in whole seconds. GetSpan hands
 * them out as TimeSpans.
 */
using System;
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Magic
{
    [Serializable]
    public class MagicInfo
    {
        public Girls Girl;
        public int ActionTime;
        public int Cooldown;

        /// <summary>
        /// For example, ActionTime 30 becomes a span of 00:00:30.
        /// </summary>
        private TimeSpan ActionSpan => TimeSpan.FromSeconds(ActionTime);
        private TimeSpan CooldownSpan => TimeSpan.FromSeconds(Cooldown);

        public TimeSpan GetSpan(MagicRecord record)
        {
            switch (record)
            {
                case MagicRecord.Action:
                    return ActionSpan;
                case MagicRecord.CoolDown:
                    return CooldownSpan;
                // Any record other than Action or CoolDown yields TimeSpan.Zero.
                default:
                    return TimeSpan.Zero;
            }
        }
    }
}
