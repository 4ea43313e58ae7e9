/*
 * Magic bound to the girl Varya. While on, it pauses her in GirlsModel and cleans dirty tables one
 * at a time. At activation it fetches the tables in the Dirty state and splits the remaining
 * action time evenly among them. Each time a step elapses it cleans the next one, so the last
 * cleaning falls at the end of the action. With no dirty tables, the effect only pauses Varya.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Magic
{
    public class Teleport : BaseMagic
    {
        private readonly GirlsModel _girlsModel;
        private readonly ITableProvider _tableProvider;
        private IEnumerable<ITableModel> _tables;
        private IEnumerator<ITableModel> _tablesEnumerator;
        private DateTime _endStepTime;
        private TimeSpan _stepSpan;
        private bool _isAnyTables;

        public Teleport(ConfigMagic config, ITimeProvider timeProvider, MagicProgress progress, IGirlsProgress girlsProgress, GirlsModel girlsModel, ITableProvider tableProvider, WardrobeBonusContainer bonusContainer) : base(config, timeProvider, progress, girlsProgress, bonusContainer)
        {
            _girlsModel = girlsModel;
            _tableProvider = tableProvider;
            MagicSound = DRARITEC.Audio.Sound.MagicWind;
        }

        public sealed override Girls Girl => Girls.Varya;
        /// <summary>
        /// Remaining action time divided by the table count, in ticks. For example, 10 s left with
        /// 4 tables gives 2.5 s per step. It is read only after checking that at least one table
        /// exists, so the divisor is never zero.
        /// </summary>
        private TimeSpan StepSpan
        {
            get
            {
                var ticks = (EndActionTime - Now).Ticks / _tables.Count();
                var stepSpan = TimeSpan.FromTicks(ticks);
                return stepSpan;
            }
        }

        protected override void ApplyEffect(bool isOn)
        {
            base.ApplyEffect(isOn);
            // Varya stays paused for the whole effect and is resumed when it turns off.
            _girlsModel.PauseGirl(Girl, isOn);
            if (!isOn)
            {
                return;
            }
            _tables = _tableProvider.GetAllTablesByState(TableStates.Dirty);
            _isAnyTables = _tables.Any();
            if (!_isAnyTables)
            {
                return;
            }
            _tablesEnumerator = _tables.GetEnumerator();
            _stepSpan = StepSpan;
            // The first table is cleaned one full step after activation, not immediately.
            _endStepTime = Now + _stepSpan;
        }

        /// <summary>
        /// Called repeatedly while the effect runs. It does nothing until the current step deadline
        /// passes, then moves the deadline on by one step and cleans the next table.
        /// </summary>
        protected override void EffectStep()
        {
            if (!_isAnyTables)
            {
                return;
            }

            if (Now < _endStepTime)
            {
                return;
            }

            // Adding to the previous deadline rather than to Now keeps the steps evenly spaced
            // when frames arrive late.
            _endStepTime += _stepSpan;
            // Once every table has been visited, MoveNext is false and the remaining steps pass
            // without cleaning.
            if (!_tablesEnumerator.MoveNext())
            {
                return;
            }

            var table = _tablesEnumerator.Current;
            // A null entry in the sequence is skipped instead of cleaned.
            table?.Clean(TableCleanTypes.Magic);
        }
    }
}
