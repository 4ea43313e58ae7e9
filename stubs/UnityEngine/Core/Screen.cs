// Stand-in for UnityEngine.Screen (no engine here): a fixed-size screen whose values the host or a test may set.
namespace UnityEngine
{

    public static class Screen
    {
        static int s_Width = 1920, s_Height = 1080;

        public static int width => s_Width;
        public static int height => s_Height;
        // Stand-in: settable.
        public static float dpi { get; set; } = 320f;

    }
}
