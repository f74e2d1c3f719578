// Stand-in for UnityEngine.AndroidJavaException: a Java exception (or JNI error) seen from C#, with
// the Java-style message, e.g. "java.lang.ClassNotFoundException: com.example.Missing".
using System;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message)
            : base(message)
        {
        }

        public AndroidJavaException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
