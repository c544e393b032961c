// Stand-in for Unity's UnityEngine.SpaceAttribute (the engine is not available here): an inspector hint.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float value)
        {
        }
    }
}
