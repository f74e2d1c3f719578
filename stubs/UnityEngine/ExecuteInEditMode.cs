// Stand-in for UnityEngine.ExecuteInEditMode: makes a script run in the editor. There is no
// editor here, so it changes nothing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
