// Stand-in for UnityEngine.AndroidJavaClass: a handle on a Java class for its static methods and
// fields, dispatched to the Java-side stand-in of that name in stubs/Java (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>The class of that name ("a.b.C"); throws AndroidJavaException when there is none.</summary>
        public AndroidJavaClass(string className)
            : base(FindClass(className), null)
        {
        }
    }
}
