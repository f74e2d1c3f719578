// Stand-in for UnityEngine.AndroidJNI: there is no Java VM here; the calls that reach Java go
// through AndroidJavaObject to the stand-ins in stubs/Java, so attaching a thread always succeeds.
namespace UnityEngine
{
    public sealed class AndroidJNI
    {
        /// <summary>Attaches the calling thread to the (absent) Java VM; returns 0 (JNI_OK).</summary>
        public static int AttachCurrentThread()
        {
            return 0;
        }
    }
}
