/*
 * Handler for the Android back button, tagged with its category; HandleBackAndroid reports its
 * outcome as a bool.
 */
using System;

namespace PatrolCafe.Input
{
    public interface IBackAndroidHandler
    {
        BackAndroidHandlers Type { get; }

        bool HandleBackAndroid();
    }
}
