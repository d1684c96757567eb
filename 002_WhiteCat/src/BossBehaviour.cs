/*
 * The boss of boss mode. Its state tells the mode whether it is beaten; RemoveBoss takes it out of
 * the scene when the mode ends.
 */
using UnityEngine;

public class BossBehaviour : MonoBehaviour
{
    /// <summary>
    /// 招式
    /// </summary>
    public enum eState
    {
        CATAPULTMAGIC,
    }

    public enum eBossState
    {
        Fighting,
        Death,
    }

    private eBossState _state = eBossState.Fighting;

    public eBossState State
    {
        get { return _state; }
    }

    public void RemoveBoss(PlayerBehaviour player)
    {
        if (player != null && player.FightingBoss == this)
        {
            player.FightingBoss = null;
        }
        _state = eBossState.Death;
        Destroy(gameObject);
    }
}
