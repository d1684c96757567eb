using UnityEngine;

public class ScenceInteractPlayerReceive : MonoBehaviour
{
    void Awake()
    {
        ScenceInteractItem.OnMeetScenceInteractItem += OnMeetScenceInteractItem;
        MagnetControl.OnMeetScenceInteractItem += OnMeetScenceInteractItem;
        CoinControl.OnMeetScenceInteractItem += OnMeetScenceInteractItem;
        FullScreenCoinControl.OnMeetScenceInteractItem += OnMeetScenceInteractItem;
        TransformCarrotControl.OnMeetScenceInteractItem += OnMeetScenceInteractItem;
        TransformPowerControl.OnMeetScenceInteractItem += OnMeetScenceInteractItem;
    }

    void OnDestroy()
    {
        ScenceInteractItem.OnMeetScenceInteractItem -= OnMeetScenceInteractItem;
        MagnetControl.OnMeetScenceInteractItem -= OnMeetScenceInteractItem;
        CoinControl.OnMeetScenceInteractItem -= OnMeetScenceInteractItem;
        FullScreenCoinControl.OnMeetScenceInteractItem -= OnMeetScenceInteractItem;
        TransformCarrotControl.OnMeetScenceInteractItem -= OnMeetScenceInteractItem;
        TransformPowerControl.OnMeetScenceInteractItem -= OnMeetScenceInteractItem;
    }

    void OnFarawayScenceInteractItem(ScenceInteractItem scenceInteractItem)
    {
        GameCommon.InteractItemType type = scenceInteractItem.InnerData.type;
        UnitBehaviour behaviour = gameObject.GetComponent<UnitBehaviour>();
        if (behaviour.CurrentState == (long)PlayerState.eDead)
        {
            return;
        }
        G_BaseMode mode = GameFlow.Instance.GetState(GameFlow.Instance.CurrentState) as G_BaseMode;
        if (mode == null)
        {
            return;
        }
        mode.OutTriggerSomething(scenceInteractItem);
    }

    void OnMeetScenceInteractItem(ScenceInteractItem scenceInteractItem)
    {
        GameCommon.InteractItemType type = scenceInteractItem.InnerData.type;
        UnitBehaviour behaviour = gameObject.GetComponent<UnitBehaviour>();
        if (behaviour.CurrentState == (long)PlayerState.eDead)
        {
            return;
        }
        G_BaseMode mode = GameFlow.Instance.GetState(GameFlow.Instance.CurrentState) as G_BaseMode;
        if (mode == null)
        {
            return;
        }
        switch (type)
        {
            case GameCommon.InteractItemType.Coin:
            case GameCommon.InteractItemType.FlyCoin:
            case GameCommon.InteractItemType.FlyCoinY:
            case GameCommon.InteractItemType.FlyCoinZhua:
            case GameCommon.InteractItemType.UnityCoinDestruct:
            case GameCommon.InteractItemType.TreeCoin:
            case GameCommon.InteractItemType.UnityCoinNormal:
            case GameCommon.InteractItemType.UnityCoinRandom:
                mode.OnGetPoint(scenceInteractItem);
                break;
            case GameCommon.InteractItemType.SignMagnet:
            case GameCommon.InteractItemType.TimeSign:
            case GameCommon.InteractItemType.SignDoubleCoin:
            case GameCommon.InteractItemType.SignStartSprint:
            case GameCommon.InteractItemType.SignTotalCoinSprint:
            case GameCommon.InteractItemType.SignFlySprint:
            case GameCommon.InteractItemType.SignShield:
            case GameCommon.InteractItemType.Bomb:
                mode.OnGetItem(scenceInteractItem);
                break;
            case GameCommon.InteractItemType.Drum:
            case GameCommon.InteractItemType.Arrow:
            case GameCommon.InteractItemType.IceBlock:
            case GameCommon.InteractItemType.ObstacleBig:
            case GameCommon.InteractItemType.ObstacleFoot:
            case GameCommon.InteractItemType.MoveMonsterB:
            case GameCommon.InteractItemType.DelayedArrow:
            case GameCommon.InteractItemType.DrumHenshin:
            case GameCommon.InteractItemType.DangerMissile:
            case GameCommon.InteractItemType.DestroyMonster:
            case GameCommon.InteractItemType.MoveMonsterC:
                mode.OnMeetTrap(scenceInteractItem);
                break;
            case GameCommon.InteractItemType.RestPoint:
            case GameCommon.InteractItemType.Transport:
            case GameCommon.InteractItemType.TriggerPoint:
            case GameCommon.InteractItemType.FullScreenCoin:
            case GameCommon.InteractItemType.RedLint:
            case GameCommon.InteractItemType.GreenLint:
            case GameCommon.InteractItemType.Distinguish:
            case GameCommon.InteractItemType.XunLuo:
                mode.OnTriggerSomething(scenceInteractItem);
                break;
            default:
                break;
        }
    }
}
