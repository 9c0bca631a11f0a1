// Stand-in for MonoMod's RuntimeDetour, handed on to Lib.Harmony.
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;

namespace MonoMod.RuntimeDetour;

public class Hook
{
    private static readonly Dictionary<MethodBase, Action<object>> hooks = new();

    // The method whose next call runs its original body instead of its hook.
    [ThreadStatic] private static MethodBase unhooked;

    /// <summary>
    /// Handles only instance methods without arguments, unlike MonoMod's Hook, which takes any
    /// signature.
    /// </summary>
    public Hook(MethodBase from, Delegate to)
    {
        Action<object> original = self =>
        {
            unhooked = from;
            from.Invoke(self, null);
        };
        var orig = Delegate.CreateDelegate(to.GetType().GetGenericArguments()[0], original.Target, original.Method);
        hooks[from] = self => to.DynamicInvoke(orig, self);
        new Harmony(typeof(Hook).FullName).Patch(from, new HarmonyMethod(typeof(Hook), nameof(Prefix)));
    }

    private static bool Prefix(object __instance, MethodBase __originalMethod)
    {
        if (unhooked == __originalMethod)
        {
            unhooked = null;
            return true;
        }
        hooks[__originalMethod](__instance);
        return false;
    }
}
