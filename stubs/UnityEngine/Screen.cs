// Stand-in for UnityEngine.Screen: the device screen size in pixels, 1024x768 unless the host
// sets another (Host.SetScreen).
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width
        {
            get { return Host.ScreenWidth; }
        }

        public static int height
        {
            get { return Host.ScreenHeight; }
        }
    }
}
