// Stand-in for the game's own classes that the plug-in hooks and extends; their own bodies are left out.
using GameNetcodeStuff;
using UnityEngine;

/// <summary>
/// Bare game types to extend; the collision check here ignores both flags and only looks for a
/// PlayerControllerB, while the game's EnemyAI uses them to reject players.
/// </summary>
public class GameNetworkManager : MonoBehaviour
{
    private void Start() { }
}

public class StartOfRound : MonoBehaviour
{
    private void Awake() { }
}

public enum CauseOfDeath { Unknown, Strangulation }

public class EnemyAI : MonoBehaviour
{
    public int currentBehaviourStateIndex;

    public virtual void Awake() { }

    public virtual void OnCollideWithPlayer(Collider other) { }

    public PlayerControllerB MeetsStandardPlayerCollisionConditions(Collider other, bool inKillAnimation, bool overrideIsInsideFactoryCheck) =>
        other.gameObject.GetComponent<PlayerControllerB>();
}

public class SpringManAI : EnemyAI
{
    public float currentChaseSpeed;
    public bool stoppingMovement;
    public float hitPlayerTimer;
    public bool setOnCooldown;
    public float timeAtLastCooldown;
    public float timeSinceHittingPlayer;
}

namespace GameNetcodeStuff
{
    public class PlayerControllerB : MonoBehaviour
    {
        public int health = 100;
        public CauseOfDeath causeOfDeath;
        public float fearLevel;

        public void DamagePlayer(int damageNumber, bool hasDamageSFX, bool callRPC, CauseOfDeath causeOfDeath, int deathAnimation) =>
            (health, this.causeOfDeath) = (health - damageNumber, causeOfDeath);

        public void JumpToFearLevel(float targetFearLevel) => fearLevel = targetFearLevel;
    }
}
