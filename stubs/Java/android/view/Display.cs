// Stands in for android.view.Display: it reports the size and density of the device that the host
// set in android.util.Device.
using android.util;

namespace android.view
{
    public class Display
    {
        public void getMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.widthPixels = Device.WidthPixels;
            outMetrics.heightPixels = Device.HeightPixels;
            outMetrics.xdpi = Device.XDpi;
            outMetrics.ydpi = Device.YDpi;
        }
    }
}
