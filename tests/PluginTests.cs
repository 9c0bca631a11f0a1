/*
 * Loads the plug-in once with console output captured, then starts rounds on the netcode stubs to
 * check that a host spawns ModNetwork until shutdown, that its announcements come back into the
 * log, and that a stopped manager or a client neither spawns nor logs.
 */
using System;
using System.IO;
using Unity.Netcode;
using UnityEngine;
using Xunit;

namespace Charmosa.Tests;

// The loader loads the plug-in once per process, so these tests share that load and its hooks.
public class PluginTests
{
    /// <summary>
    /// Holds all console output of the process; checks on its tail work because xUnit runs the
    /// tests of one class one after another.
    /// </summary>
    private static readonly StringWriter log = new();

    static PluginTests()
    {
        // Redirected before the plug-in is added, so its load message lands in this log.
        Console.SetOut(log);
        new GameObject("BepInEx_Manager").AddComponent<Plugin>();
    }

    [Fact]
    public void LoaderLoadsThePlugin() => Assert.Contains("[Info   :Charmosa] Charmosa 0.1.0 loaded", log.ToString());

    [Fact]
    public void HostRoundSpawnsTheNetworkObjectUntilShutdown()
    {
        var network = StartRound(host: true);
        Assert.NotNull(ModNetwork.Instance);
        network.Shutdown();
        Assert.Null(ModNetwork.Instance);
    }

    [Fact]
    public void HostAnnouncementComesBackThroughTheHandler()
    {
        var network = StartRound(host: true);
        ModNetwork.Instance.AnnounceClientRpc("Hello");
        ModNetwork.Instance.AnnounceClientRpc(null);
        network.Shutdown();
        // The null announcement comes back as empty text after the prefix.
        Assert.EndsWith("Host says: Hello\n[Info   :Charmosa] Host says: \n", log.ToString());
    }

    [Fact]
    public void OnlyAListeningHostSpawnsAndAnnounces()
    {
        var network = StartRound(host: true);
        var modNetwork = ModNetwork.Instance;
        network.Shutdown();
        var logged = log.ToString();
        modNetwork.AnnounceClientRpc("not listening");
        StartRound(host: false);
        Assert.Null(ModNetwork.Instance);
        modNetwork.AnnounceClientRpc("from a client");
        // The log taken right after shutdown must stay unchanged through both later announcements.
        Assert.Equal(logged, log.ToString());
    }

    private static NetworkManager StartRound(bool host)
    {
        var network = new GameObject("NetworkManager").AddComponent<NetworkManager>();
        new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
        if (host) network.StartHost();
        else network.StartClient();
        new GameObject("StartOfRound").AddComponent<StartOfRound>();
        return network;
    }
}
