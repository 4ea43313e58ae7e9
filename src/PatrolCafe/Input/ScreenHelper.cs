/*
 * Gives a positive DPI figure: Unity's Screen.dpi when it reports one, otherwise the average from
 * Android display metrics, otherwise 1, so callers dividing by it never divide by zero.
 */
using UnityEngine;

namespace PatrolCafe.Input
{
    public static class ScreenHelper
    {
        /// <summary>
        /// Values at or below this count as unknown, since Screen.dpi reports 0 when it cannot
        /// tell.
        /// </summary>
        private const float Eps = 0.01f;

        public static float Dpi
        {
            get
            {
                float dpi = Screen.dpi;
                if (dpi > Eps)
                    return dpi;
                dpi = GetDpi();
                if (dpi > Eps)
                    return dpi;
                return 1f;
            }
        }

        static float GetDpi()
        {
            // Goes through the Android Java bridge to reach the current activity's default display
            // metrics.
            AndroidJavaClass javaClassPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = javaClassPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
            currentActivity
                .Call<AndroidJavaObject>("getWindowManager")
                .Call<AndroidJavaObject>("getDefaultDisplay")
                .Call("getMetrics", metrics);
            // Averages horizontal and vertical density, so 400 and 410 give 405.
            return (metrics.Get<float>("xdpi") + metrics.Get<float>("ydpi")) * 0.5f;
        }
    }
}
