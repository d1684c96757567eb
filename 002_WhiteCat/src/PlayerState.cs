/*
 * Player movement and status states, numbered upward from eRun at zero.
 */
using UnityEngine;

public enum PlayerState
{
    eRun,
    eJump_1,
    eJump_2,
    eJump_3,
    eJump_Monster,
    eSlide,
    eStand,
    eFly,
    eJumpFly,
    eGliding,
    eDead,
    eMoveTo,
    eFall,
    eFallForce,
    eTimetravel,
    eChaining,
    eClimbingWall,
    eRewardTime,
    eMaX,
    /// <summary>
    /// Declared after eMaX, so eWait has value 19 and eMaX 18.
    /// </summary>
    eWait,
    eStepWater = 20
}
