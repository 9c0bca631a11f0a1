/*
 * Declares a module marker attribute and an empty runtime-load method, which Install's scan finds
 * and invokes to no effect.
 */
using System;
using UnityEngine;

namespace com.lanlero.Charmosa.NetcodePatcher
{
    [AttributeUsage(AttributeTargets.Module)]
    internal class NetcodePatchedAssemblyAttribute : Attribute
    {
    }
}

namespace __GEN
{
    internal class NetworkVariableSerializationHelper
    {
        [RuntimeInitializeOnLoadMethod]
        internal static void InitializeSerialization()
        {
        }
    }
}
