/*
 * Routes the item-contact events raised by item and pickup controls to the running game mode, for
 * the player object this component sits on. Awake subscribes one handler to six static events and
 * OnDestroy removes it. The handler drops contacts while the player is dead or when the current
 * state is not a G_BaseMode; otherwise it picks a mode callback by item type.
 */
using UnityEngine;

public class ScenceInteractPlayerReceive : MonoBehaviour
{
    /// <summary>
    /// The events are static and outlive this component, so the matching removals in OnDestroy keep
    /// them from calling into a destroyed player.
    /// </summary>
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

    /// <summary>
    /// Applies the same dead-player and mode guards as OnMeetScenceInteractItem, but sends every
    /// type to OutTriggerSomething.
    /// </summary>
    void OnFarawayScenceInteractItem(ScenceInteractItem scenceInteractItem)
    {
        GameCommon.InteractItemType type = scenceInteractItem.InnerData.type;
        // The player object must carry a UnitBehaviour, because its state gates all routing.
        UnitBehaviour behaviour = gameObject.GetComponent<UnitBehaviour>();
        if (behaviour.CurrentState == (long)PlayerState.eDead)
        {
            return;
        }
        // Looks up the mode object for the current state id; states that are not a G_BaseMode
        // ignore contacts.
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
        // Four groups: currency and chests score via OnGetPoint, power-ups go to OnGetItem,
        // hazards to OnMeetTrap and scene mechanisms to OnTriggerSomething. Types not listed do
        // nothing; hazards turned into coins by TransformCarrotControl arrive as Coin and score.
        switch (type)
        {
            case GameCommon.InteractItemType.Coin:
            case GameCommon.InteractItemType.TreasureBox:
            case GameCommon.InteractItemType.SilverCoin:
            case GameCommon.InteractItemType.CopperCoin:
            case GameCommon.InteractItemType.CoppersGroup:
            case GameCommon.InteractItemType.CoinsDoubleGroup:
            case GameCommon.InteractItemType.CoinsGroup:
            case GameCommon.InteractItemType.SilversGroup:
                mode.OnGetPoint(scenceInteractItem);
                break;
            case GameCommon.InteractItemType.Magnet:
            case GameCommon.InteractItemType.Invincible:
            case GameCommon.InteractItemType.EnergyFind:
            case GameCommon.InteractItemType.SpeedUp:
            case GameCommon.InteractItemType.EnergyCollect:
            case GameCommon.InteractItemType.SpeedAdvance:
            case GameCommon.InteractItemType.Shield:
            case GameCommon.InteractItemType.EnergyUp:
            case GameCommon.InteractItemType.FullScreenCoin:
                mode.OnGetItem(scenceInteractItem);
                break;
            // JumpMushroom and BigFlower are routed with the hazards to OnMeetTrap, leaving their
            // effect to the mode.
            case GameCommon.InteractItemType.JumpMushroom:
            case GameCommon.InteractItemType.MagicMissile:
            case GameCommon.InteractItemType.RandomTotem:
            case GameCommon.InteractItemType.Abyss:
            case GameCommon.InteractItemType.Spike:
            case GameCommon.InteractItemType.SmallMonster:
            case GameCommon.InteractItemType.Meteorolite:
            case GameCommon.InteractItemType.ArmourMonster:
            case GameCommon.InteractItemType.Missile:
            case GameCommon.InteractItemType.Acanthosphere:
            case GameCommon.InteractItemType.BigMonster:
            case GameCommon.InteractItemType.PendulumBob:
            case GameCommon.InteractItemType.BigFlower:
                mode.OnMeetTrap(scenceInteractItem);
                break;
            case GameCommon.InteractItemType.SceneStartPoint:
            case GameCommon.InteractItemType.Transport:
            case GameCommon.InteractItemType.CameraAnimation:
            case GameCommon.InteractItemType.RelayRace:
            case GameCommon.InteractItemType.Chain:
            case GameCommon.InteractItemType.Rope:
            case GameCommon.InteractItemType.ClimbingWall:
            case GameCommon.InteractItemType.Cannon:
                mode.OnTriggerSomething(scenceInteractItem);
                break;
            default:
                break;
        }
    }
}
