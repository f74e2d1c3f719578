// Stand-in for UnityEngine.Texture: a blank placeholder that holds its size in pixels; no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        private int _width;
        private int _height;

        public int width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int height
        {
            get { return _height; }
            set { _height = value; }
        }
    }
}
