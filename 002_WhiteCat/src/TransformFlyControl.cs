/*
 * Carries the player along a path in a flying form. MoveInWorldSpace picks the role, with a
 * nonzero relay role taking precedence over the current one, stores the path and callback, and
 * starts TransformAndFly. That coroutine plays a transform effect, swaps to the role's robot model
 * 0.2 seconds later, enters fly state with endless-mode invincibility and tweens along the points.
 * OnFlyEnd reverses these steps, runs the callback once and removes this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameCommon;

public class TransformFlyControl : MonoBehaviour{

    public float _flyTime;
    public List<Vector3> _flyPoints;
    public Action _callback = null;

    PlayerBehaviour pb;
    int RoleID;
    string playerModel;

    public void MoveInWorldSpace(float time, List<Vector3> points, Action callback)
    {
        if (SaveDataManager.RelayRoleID != 0)
        {
            RoleID = SaveDataManager.RelayRoleID;
        }
        else
        {
            RoleID = SaveDataManager.CurrentRoleID;
        }
        _flyTime = time;
        _flyPoints = points;
        _callback = callback;

        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();

        playerModel = RoleAssetmanager.Instance.GetRoleModel(RoleID);

        StartCoroutine("TransformAndFly");
    }

    IEnumerator TransformAndFly()
    {
        // The effect and model swap happen only in normal model status and for roles other than
        // 101; for example, role 3 plays "bbt_bs_an03_all".
        if (GameFlow.Instance.LocalPlayerStatus == (int)PlayerModelStatus.Normal && RoleID != 101)
        {
            string effectName = "bbt_bs_an0" + RoleID + "_all";
            EffectAssetManager.CreateEffect(effectName, pb.transform.position, (GameObject o) =>
            {
                Destroy(o, 2.5f);
            });
        }

        yield return new WaitForSeconds(0.2f);

        if (GameFlow.Instance.LocalPlayerStatus == (int)PlayerModelStatus.Normal && RoleID != 101)
        {
            pb.ChangePlayerModel(playerModel + "_robot");
        }

        pb.SetState(PlayerState.eFly);

        ((G_EndlessMode)GameFlow.Instance.GetState((long)GameState.EndlessMode)).invincible = true;

        Hashtable args = new Hashtable();
        args.Add("path", _flyPoints.ToArray());
        args.Add("time", _flyTime);
        args.Add("easeType", iTween.EaseType.linear);
        // No oncompletetarget is given, so iTween calls OnFlyEnd on this object itself.
        args.Add("oncomplete", "OnFlyEnd");
        args.Add("orienttopath", false);
        args.Add("movetopath", false);
        iTween.MoveTo(gameObject, args);
    }

    void OnFlyEnd()
    {

        // Repeats the start condition to decide whether the original model is restored.
        if (GameFlow.Instance.LocalPlayerStatus == (int)PlayerModelStatus.Normal && RoleID != 101)
        {
            EffectAssetManager.CreateEffect("bbt_bs_xiaoshi_all", pb.transform, (GameObject o) =>
            {
                Destroy(o, 1.0f);
            });
            pb.ChangePlayerModel(playerModel);
        }
        pb.SetState(PlayerState.eRun);
        // Invincibility stays on while a ShieldControl is still active on the player.
        if (GameFlow.Instance.LocalPlayerObj.GetComponent<ShieldControl>() == null)
        {
            ((G_EndlessMode)GameFlow.Instance.GetState((long)GameState.EndlessMode)).invincible = false;
        }
        if (_callback != null)
        {
            _callback();
        }
        Destroy(this);
    }
   
}
