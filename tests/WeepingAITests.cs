/*
 * A touch from the state Encounter sets up hits the player, while changing any one condition, or
 * touching something that is not a player, leaves the player unharmed.
 */
using System;
using GameNetcodeStuff;
using UnityEngine;
using Xunit;

namespace Charmosa.Tests;

public class WeepingAITests
{
    [Fact]
    public void TouchInStateOneHitsThePlayer()
    {
        var (enemy, player, collider) = Encounter();
        enemy.OnCollideWithPlayer(collider);
        Assert.Equal(9.333f, enemy.currentChaseSpeed);
        // Health falls from 100 to 10, so the hit deals 90 damage, and the hit timer is set to 0.2
        // seconds.
        Assert.Equal((10, CauseOfDeath.Strangulation, 1f, 0.2f), (player.health, player.causeOfDeath, player.fearLevel, enemy.hitPlayerTimer));
        Assert.True(enemy.timeSinceHittingPlayer > 0f);
    }

    [Fact]
    public void EachRuleStopsTheHit()
    {
        // Each lambda breaks one condition: a hitPlayerTimer of 0 blocks where -1 hits, and a
        // cooldown 0.3 seconds ago blocks where 1 second ago hits.
        Action<WeepingAI>[] rules =
        [
            enemy => enemy.currentBehaviourStateIndex = 2,
            enemy => enemy.stoppingMovement = true,
            enemy => enemy.hitPlayerTimer = 0f,
            enemy => enemy.setOnCooldown = true,
            enemy => enemy.timeAtLastCooldown = Time.realtimeSinceStartup - 0.3f,
        ];
        foreach (var rule in rules)
        {
            // A fresh encounter per rule keeps the changes from adding up.
            var (enemy, player, collider) = Encounter();
            rule(enemy);
            enemy.OnCollideWithPlayer(collider);
            Assert.Equal(100, player.health);
        }
        var (weeping, _, _) = Encounter();
        // The wall has no PlayerControllerB, so the stub collision check returns null and the
        // timer stays at -1.
        weeping.OnCollideWithPlayer(new GameObject("Wall").AddComponent<Collider>());
        Assert.Equal(-1f, weeping.hitPlayerTimer);
    }

    // As the game's update leaves them before a touch that hits.
    private static (WeepingAI, PlayerControllerB, Collider) Encounter()
    {
        var player = new GameObject("Player");
        var enemy = new GameObject("Weeping").AddComponent<WeepingAI>();
        enemy.currentBehaviourStateIndex = 1;
        enemy.hitPlayerTimer = -1f;
        enemy.timeAtLastCooldown = Time.realtimeSinceStartup - 1f;
        return (enemy, player.AddComponent<PlayerControllerB>(), player.AddComponent<Collider>());
    }
}
