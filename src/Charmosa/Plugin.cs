/*
 * Entry point that BepInEx loads only in the game's process. It stores the logger that ModNetwork
 * later uses, installs the network hooks, then reports the load.
 */
using System;
using BepInEx;
using BepInEx.Logging;

namespace Charmosa;

[BepInPlugin(MyPluginInfo.Id, MyPluginInfo.Name, MyPluginInfo.Version)]
[BepInProcess("Lethal Company.exe")]
public class Plugin : BaseUnityPlugin
{
    internal static ManualLogSource Log { get; private set; }

    private void Awake()
    {
        Log = Logger;
        ModNetworkSetup.Install();
        Log.LogInfo($"{MyPluginInfo.Name} {MyPluginInfo.Version} loaded");
    }
}
