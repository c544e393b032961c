// Stand-in for Unity's UnityEngine.HeaderAttribute (the engine is not available here): an inspector hint.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string value)
        {
        }
    }
}
