// Not a Java class: the host's settings of the Android device that the Java stand-ins report
// (android.view.Display.getMetrics). The default is a 1024x768 tablet at 160 dpi; the host may set
// other values before the game first measures the screen.
namespace android.util
{
    public static class Device
    {
        public static int WidthPixels = 1024;
        public static int HeightPixels = 768;
        public static float XDpi = 160f;
        public static float YDpi = 160f;
    }
}
