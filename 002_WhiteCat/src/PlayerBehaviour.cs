/*
 * The local player. Keeps the pets that follow it, the boss it fights and the flags other controls
 * set, and turns the player's gestures into states: an up-swipe or a tap jumps (a second one in
 * the air jumps again, and a third), a down-swipe slides on the ground. The
 * gestures come through EasyTouch's events, so they also act while Time.timeScale is 0 in the
 * guide. Dead, EatCoin and ChangePlayerModel are called by the game modes and the controls.
 */
using UnityEngine;
using GameCommon;

public class PlayerBehaviour : UnitBehaviour
{
    /// <summary>
    /// 踩怪弹起
    /// </summary>
    public const long StateUpFly = (long)PlayerState.eJump_Monster;
    /// <summary>
    /// 沿路径飞出(弹射板)
    /// </summary>
    public const long StateJumpFly = (long)PlayerState.eJumpFly;
    /// <summary>
    /// 无路径的弹射,同踩怪弹起
    /// </summary>
    public const long StateCatapult = (long)PlayerState.eJump_Monster;
    /// <summary>
    /// 高速穿越
    /// </summary>
    public const long StateHighSpeedMove = (long)PlayerState.eTimetravel;

    /// <summary>
    /// 跟随的宠物,按出战位置存放
    /// </summary>
    public PetBehaviour[] FollowPets = new PetBehaviour[4];
    public BossBehaviour FightingBoss;
    public bool GuideMode;
    /// <summary>
    /// 幽灵或接力复活中
    /// </summary>
    public bool RelayOrGhostState;
    /// <summary>
    /// 能否下铲 0:不能(水中) 1:能
    /// </summary>
    public int SlideFlag = 1;

    private GameObject _model;

    public override void Awake()
    {
        base.Awake();
        if (transform.childCount > 0)
        {
            _model = transform.GetChild(transform.childCount - 1).gameObject;
        }
    }

    void OnEnable()
    {
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    void On_TouchDown(Gesture gesture)
    {
        DoJump();
    }

    void On_SwipeEnd(Gesture gesture)
    {
        if (gesture.swipe == EasyTouch.SwipeType.Up)
        {
            DoJump();
        }
        else if (gesture.swipe == EasyTouch.SwipeType.Down)
        {
            DoSlide();
        }
    }

    /// <summary>
    /// 能否响应操作
    /// </summary>
    private bool CanControl()
    {
        switch ((PlayerState)CurrentState)
        {
            case PlayerState.eRun:
            case PlayerState.eJump_1:
            case PlayerState.eJump_2:
            case PlayerState.eJump_3:
            case PlayerState.eJump_Monster:
            case PlayerState.eSlide:
            case PlayerState.eFall:
            case PlayerState.eGliding:
            case PlayerState.eChaining:
            case PlayerState.eClimbingWall:
                return true;
        }
        return false;
    }

    public void DoJump()
    {
        if (!CanControl())
            return;

        if (JumpingFlag == 0)
        {
            SetState(PlayerState.eJump_1);
        }
        else if (JumpingFlag == 1)
        {
            SetState(PlayerState.eJump_2);
        }
        else if (JumpingFlag == 2)
        {
            SetState(PlayerState.eJump_3);
        }
    }

    public void DoSlide()
    {
        if (!CanControl() || SlideFlag == 0 || JumpingFlag != 0)
            return;

        SetState(PlayerState.eSlide);
    }

    public void Dead()
    {
        if (CurrentState == (long)PlayerState.eDead)
            return;
        SetState(PlayerState.eDead);
    }

    /// <summary>
    /// 吃到金币
    /// </summary>
    public void EatCoin(ScenceInteractItem item, int score)
    {
        UIManager.UIEventNotify(UIEventType.ShowPoints, score);
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.GetPoints, score);
    }

    /// <summary>
    /// 更换模型(变身)
    /// </summary>
    public void ChangePlayerModel(string name)
    {
        if (_model != null)
        {
            Destroy(_model);
        }
        GameObject model = AssetLoader.Instance.LoadAsset(name, "Prefabs/Players/") as GameObject;
        _model = AssetLoader.AttachObject(model, gameObject, true);
        AnimStats.SetModel(_model);
    }
}
