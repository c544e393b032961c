// Stand-in for the Parse SDK's ParseClassNameAttribute (no package serves the SDK): names the
// server table that a ParseObject subclass is kept in.
using System;

namespace Parse
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ParseClassNameAttribute : Attribute
    {
        public ParseClassNameAttribute(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
    }
}
