// Stands in for android.view.WindowManager: it gives the device's one display.
namespace android.view
{
    public class WindowManager
    {
        private readonly Display _display = new Display();

        public Display getDefaultDisplay()
        {
            return _display;
        }
    }
}
