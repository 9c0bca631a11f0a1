// Stand-in for the BepInEx loader: the plug-in's attributes, its base class and its console log.
using System;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string Name { get; } = Name;
    }

    public class BepInProcess(string ProcessName) : Attribute { }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin() => Logger = new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);

        protected ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        /// <summary>
        /// Prints straight to the console; BepInEx hands it to its log listeners.
        /// </summary>
        public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
    }
}
