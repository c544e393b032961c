// Stand-in for Unity's UnityEngine.HideInInspectorAttribute (the engine is not available here): an inspector hint.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HideInInspectorAttribute : Attribute
    {
    }
}
