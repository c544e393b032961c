// Stand-in for Unity's UnityEngine.TooltipAttribute (the engine is not available here): an inspector hint.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string value)
        {
        }
    }
}
