// Stand-in for the game's netcode (Unity.Netcode), for one host in this process that is its own client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Unity.Netcode;

/// <summary>
/// A host in this process is its own client: the manager keeps registered prefab hashes and spawned
/// behaviours, Spawn runs each behaviour's setup and OnNetworkSpawn, and Shutdown despawns them
/// all.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    internal readonly HashSet<uint> prefabs = new();
    internal readonly List<NetworkBehaviour> spawned = new();

    public static NetworkManager Singleton { get; private set; }

    public bool IsListening { get; private set; }
    public bool IsServer { get; private set; }
    public bool IsClient { get; private set; }
    public bool IsHost => IsServer && IsClient;

    private void Awake() => Singleton = this;

    public void AddNetworkPrefab(GameObject prefab) => prefabs.Add(prefab.GetComponent<NetworkObject>().GlobalObjectIdHash);

    public void StartHost() => IsServer = IsListening = IsClient = true;

    public void StartClient() => IsListening = IsClient = true;

    public void Shutdown()
    {
        spawned.ForEach(behaviour => behaviour.OnNetworkDespawn());
        spawned.Clear();
        IsListening = IsServer = IsClient = false;
    }
}

public class NetworkObject : MonoBehaviour
{
    public uint GlobalObjectIdHash;

    public void Spawn()
    {
        var manager = NetworkManager.Singleton;
        if (!manager.IsServer || !manager.prefabs.Contains(GlobalObjectIdHash))
        {
            // This stub throws InvalidOperationException for a caller that is not the server,
            // where Netcode for GameObjects throws NotServerException.
            throw new InvalidOperationException("Not the server, or not a registered prefab.");
        }
        foreach (var behaviour in gameObject.components.OfType<NetworkBehaviour>())
        {
            manager.spawned.Add(behaviour);
            behaviour.NetworkSpawn();
        }
    }
}

public delegate void RpcReceiveHandler(NetworkBehaviour behaviour, FastBufferReader reader, __RpcParams rpcParams);

public abstract class NetworkBehaviour : MonoBehaviour
{
    private readonly Dictionary<uint, RpcReceiveHandler> rpcs = new();

    internal __RpcExecStage __rpc_exec_stage;

    public NetworkManager NetworkManager => NetworkManager.Singleton;

    public virtual void OnNetworkSpawn() { }

    public virtual void OnNetworkDespawn() { }

    protected virtual void __initializeVariables() { }

    protected virtual void __initializeRpcs() { }

    protected internal virtual string __getTypeName() => nameof(NetworkBehaviour);

    internal void NetworkSpawn()
    {
        __initializeVariables();
        __initializeRpcs();
        OnNetworkSpawn();
    }

    protected void __registerRpc(uint hash, RpcReceiveHandler handler, string rpcMethodName) => rpcs[hash] = handler;

    protected FastBufferWriter __beginSendClientRpc(uint rpcMethodId, ClientRpcParams clientRpcParams, RpcDelivery rpcDelivery) => new();

    // The host is its own client: it reads the message back through the handler registered under the id.
    protected void __endSendClientRpc(ref FastBufferWriter bufferWriter, uint rpcMethodId, ClientRpcParams clientRpcParams, RpcDelivery rpcDelivery)
    {
        if (rpcs.TryGetValue(rpcMethodId, out var handler))
        {
            handler(this, new FastBufferReader(bufferWriter.stream.ToArray()), default);
        }
    }
}

public class FastBufferWriter
{
    internal readonly MemoryStream stream = new();

    public void WriteValueSafe(in bool value) => new BinaryWriter(stream).Write(value);

    public void WriteValueSafe(string s, bool oneByteChars = false) => new BinaryWriter(stream).Write(s);
}

public class FastBufferReader(byte[] bytes)
{
    private readonly BinaryReader reader = new(new MemoryStream(bytes));

    public void ReadValueSafe(out bool value) => value = reader.ReadBoolean();

    public void ReadValueSafe(out string s, bool oneByteChars = false) => s = reader.ReadString();
}

public class ClientRpcAttribute : Attribute { }

public enum RpcDelivery { Reliable }

public enum __RpcExecStage { None, Execute }

public struct ClientRpcParams { }

public struct __RpcParams { }
