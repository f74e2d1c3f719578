// Stand-in for UnityEngine.SerializeField: marks a non-public field that the engine serializes,
// so Object.Instantiate copies it into the clone.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
