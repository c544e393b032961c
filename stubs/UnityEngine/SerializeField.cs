// Stand-in for Unity's UnityEngine.SerializeField (the engine is not available here): a private
// field so marked is copied by Instantiate.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
