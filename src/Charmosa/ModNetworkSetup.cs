/*
 * Builds the network prefab that carries ModNetwork and arranges for the server to spawn it.
 * Install first invokes each non-public static method in this assembly that is marked for runtime
 * load. It then detours the game network manager's Start and the round object's Awake. After
 * Start, a hidden prefab with a fixed object hash is built and registered. After Awake, only the
 * server instantiates and spawns it, and only once that prefab exists.
 */
using System;
using System.Reflection;
using MonoMod.RuntimeDetour;
using Unity.Netcode;
using UnityEngine;

namespace Charmosa;

internal static class ModNetworkSetup
{
    private const uint PrefabId = 1152511527u;

    private static GameObject prefab;
    private static Hook registerHook;
    private static Hook spawnHook;

    internal static void Install()
    {
        foreach (var type in LoadableTypes())
        {
            foreach (var method in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (method.GetCustomAttributes(typeof(RuntimeInitializeOnLoadMethodAttribute), false).Length != 0)
                {
                    method.Invoke(null, null);
                }
            }
        }

        registerHook = new Hook(
            typeof(GameNetworkManager).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic),
            (Action<Action<GameNetworkManager>, GameNetworkManager>)Register
        );

        spawnHook = new Hook(
            typeof(StartOfRound).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic),
            (Action<Action<StartOfRound>, StartOfRound>)Spawn
        );
    }

    private static Type[] LoadableTypes()
    {
        try { return Assembly.GetExecutingAssembly().GetTypes(); }
        catch (ReflectionTypeLoadException e)
        {
            // When some types fail to load, their array entries are null. Dropping the nulls lets
            // Install still scan the types that did load.
            return Array.FindAll(e.Types, static t => t != null);
        }
    }

    private static void Register(Action<GameNetworkManager> orig, GameNetworkManager self)
    {
        orig(self);

        prefab = new GameObject("ModNetwork") { hideFlags = HideFlags.HideAndDontSave };
        var networkObject = prefab.AddComponent<NetworkObject>();
        // A fixed hash lets every peer's copy of the prefab match when the object is spawned.
        networkObject.GlobalObjectIdHash = PrefabId;
        prefab.AddComponent<ModNetwork>();

        NetworkManager.Singleton.AddNetworkPrefab(prefab);
    }

    private static void Spawn(Action<StartOfRound> orig, StartOfRound self)
    {
        orig(self);
        if (prefab != null && NetworkManager.Singleton.IsServer)
        {
            UnityEngine.Object.Instantiate(prefab).GetComponent<NetworkObject>().Spawn();
        }
    }
}
