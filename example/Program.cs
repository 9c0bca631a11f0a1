// The start: the host's part (loader, game, physics), printing what the host sees.
using System;
using Charmosa;
using GameNetcodeStuff;
using Unity.Netcode;
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<Plugin>();

var network = new GameObject("NetworkManager").AddComponent<NetworkManager>();
new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
network.StartHost();
new GameObject("StartOfRound").AddComponent<StartOfRound>();

// State 1, hit timer run out, last cooldown over: as the game's update leaves them.
var player = new GameObject("Player");
var controller = player.AddComponent<PlayerControllerB>();
var enemy = new GameObject("Weeping").AddComponent<WeepingAI>();
enemy.currentBehaviourStateIndex = 1;
enemy.hitPlayerTimer = -1f;
enemy.timeAtLastCooldown = Time.realtimeSinceStartup - 1f;
enemy.OnCollideWithPlayer(player.AddComponent<Collider>());
Console.WriteLine($"Chase speed {enemy.currentChaseSpeed}; player health {controller.health}, cause {controller.causeOfDeath}, fear level {controller.fearLevel}");

network.Shutdown();
