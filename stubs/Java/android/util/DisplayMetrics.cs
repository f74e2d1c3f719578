// Stands in for android.util.DisplayMetrics: the fields that Display.getMetrics fills.
namespace android.util
{
    public class DisplayMetrics
    {
        public int widthPixels;
        public int heightPixels;
        public float xdpi;
        public float ydpi;
    }
}
