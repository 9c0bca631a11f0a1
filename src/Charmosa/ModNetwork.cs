/*
 * Keeps one network object through which the server sends a line of text that each client writes
 * to the mod's log. Spawning sets the static Instance and despawning clears it, so callers can
 * reach the RPC through Instance only while the object is spawned. A call on the server writes the
 * text and sends it. On each client, the registered handler reads the text back, marks the execute
 * stage and calls the same method again, and that second call logs it.
 */
using Unity.Netcode;

namespace Charmosa;

internal sealed class ModNetwork : NetworkBehaviour
{
    public static ModNetwork Instance { get; private set; }

    public override void OnNetworkSpawn()
    {
        Instance = this;
        base.OnNetworkSpawn();
    }

    public override void OnNetworkDespawn()
    {
        Instance = null;
        base.OnNetworkDespawn();
    }

    [ClientRpc]
    public void AnnounceClientRpc(string text)
    {
        var manager = NetworkManager;
        if (manager == null || !manager.IsListening) return;

        // Outside the execute stage this call is a send, and only the server or host writes. A
        // presence flag goes ahead of the string, so a null text reaches clients as null.
        if (__rpc_exec_stage != __RpcExecStage.Execute)
        {
            if (manager.IsServer || manager.IsHost)
            {
                var writer = __beginSendClientRpc(2494969264u, default, RpcDelivery.Reliable);
                var send = text != null;
                writer.WriteValueSafe(in send);
                if (send) writer.WriteValueSafe(text, false);
                __endSendClientRpc(ref writer, 2494969264u, default, RpcDelivery.Reliable);
            }
        }

        if (__rpc_exec_stage == __RpcExecStage.Execute && (manager.IsClient || manager.IsHost))
        {
            // The stage is reset here so that a later direct call sends instead of running as a
            // received call.
            __rpc_exec_stage = __RpcExecStage.None;
            Plugin.Log.LogInfo("Host says: " + text);
        }
    }

    protected override void __initializeVariables() => base.__initializeVariables();

    protected override void __initializeRpcs()
    {
        __registerRpc(2494969264u, __rpc_handler_2494969264, "AnnounceClientRpc");
        base.__initializeRpcs();
    }

    private static void __rpc_handler_2494969264(NetworkBehaviour target, FastBufferReader reader, __RpcParams rpcParams)
    {
        var manager = target.NetworkManager;
        if (manager == null || !manager.IsListening) return;

        reader.ReadValueSafe(out bool send);
        string text = null;
        if (send) reader.ReadValueSafe(out text, false);

        target.__rpc_exec_stage = __RpcExecStage.Execute;
        ((ModNetwork)target).AnnounceClientRpc(text);
        target.__rpc_exec_stage = __RpcExecStage.None;
    }

    protected internal override string __getTypeName() => "ModNetwork";
}
