/*
 * Enemy AI built on SpringManAI that raises its chase speed on Awake and replaces the collision
 * attack.
 */
using GameNetcodeStuff;
using UnityEngine;

namespace Charmosa;

public class WeepingAI : SpringManAI
{
    public override void Awake()
    {
        base.Awake();
        currentChaseSpeed = 9.333f;
    }

    public override void OnCollideWithPlayer(Collider other)
    {
        // A hit lands only in behaviour state 1, while not stopped or on cooldown, once the hit
        // timer is below zero, and at least 0.45 s after the last cooldown.
        if (stoppingMovement || currentBehaviourStateIndex != 1 || hitPlayerTimer >= 0.0 || setOnCooldown ||
            ((double)Time.realtimeSinceStartup - timeAtLastCooldown) < 0.45)
        {
            return;
        }

        var player = MeetsStandardPlayerCollisionConditions(other, inKillAnimation: false, overrideIsInsideFactoryCheck: true);
        if (player == null) return;

        hitPlayerTimer = 0.2f;
        player.DamagePlayer(90, hasDamageSFX: true, callRPC: true, CauseOfDeath.Strangulation, 9);
        player.JumpToFearLevel(1f);
        timeSinceHittingPlayer = Time.realtimeSinceStartup;
    }
}
