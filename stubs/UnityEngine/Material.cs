// Stand-in for UnityEngine.Material: a blank placeholder that holds its main texture; no shader.
namespace UnityEngine
{
    public class Material : Object
    {
        private Texture _mainTexture;

        public Texture mainTexture
        {
            get { return _mainTexture; }
            set { _mainTexture = value; }
        }
    }
}
