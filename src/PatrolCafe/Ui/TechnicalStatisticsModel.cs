/*
 * Measures frame rate after a start delay: no samples are taken until DeferredStartDelay seconds
 * have passed since construction. After that, each update records one sample into a rolling window
 * and recomputes the current, average, minimum and maximum FPS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class TechnicalStatisticsModel : BaseWindowModel
    {
        private const int FpsValuesCountMax = 1800;
        
        private readonly ITimeProvider _timeProvider;
        private readonly Queue<int> _fpsValues;
        
        private DateTime _startTimer;
        private float _deltaSum;
        
        private bool _isCanStart;

        public TechnicalStatisticsModel(ITimeProvider timeProvider)
        {
            // Until the first sample these sentinels stay in place, so the minimum reads
            // Int32.MaxValue and the maximum reads Int32.MinValue.
            MinFPS = Int32.MaxValue;
            MaxFPS = Int32.MinValue;
            _timeProvider = timeProvider;
            _startTimer = _timeProvider.Now;
            _fpsValues = new Queue<int>();
        }

        public int MinFPS { get; set; }
        public int MaxFPS { get; set; }
        public int CurrentFPS { get; set; }
        public int AvgFPS { get; set; }
        public float DeferredStartDelay  { get; set; }

        public override bool CanBeClosedWithBack => false;
        public override bool IsClosingWithBackBlocked => false;

        public override void Update()
        {
            base.Update();

            if (_isCanStart)
            {
                UpdateValues();
                return;
            }

            var elapsedSeconds = _timeProvider.Now.Subtract(_startTimer).TotalSeconds;
            
            if (elapsedSeconds >= DeferredStartDelay)
            {
                _isCanStart = true;
            }
        }

        private void UpdateValues()
        {
            // Rounds the reciprocal of the unscaled frame time up; a 0.016 s frame gives 62.5,
            // shown as 63.
            CurrentFPS = Mathf.CeilToInt(1f / UnityEngine.Time.unscaledDeltaTime);
            
            AddFpsValue(CurrentFPS);
        }

        private void AddFpsValue(int val)
        {
            _fpsValues.Enqueue(val);

            // Keeps at most 1800 samples by dropping the oldest; the queue is never empty here
            // because a value was just added.
            if (_fpsValues.Count > FpsValuesCountMax)
            {
                _fpsValues.Dequeue();
            }

            // Integer division truncates: samples 60 and 61 average to 60.
            AvgFPS = _fpsValues.Sum() / _fpsValues.Count;
            MinFPS = _fpsValues.Min();
            MaxFPS = _fpsValues.Max();
        }
    }
}
