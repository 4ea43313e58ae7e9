/*
 * Fruit slice with position and width, configured by ISliceConfig; PlayCutAnimation signals
 * completion through its callback.
 */
using System;

namespace PatrolCafe.Machines.FruitCutter
{
    public interface ISlice
    {
        float Position { get; }
        float Width { get; }

        void Configure(ISliceConfig config);

        void ResetToDefaults();

        void ShowMark(float width);
        void PlayCutAnimation(Action onCompleteCallback);
    }
}
