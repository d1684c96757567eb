/*
 * Turns nearby hazards into coins while the player is transformed. Start attaches an effect to the
 * player and repeats updateCarrot every 0.2 seconds. Each pass finds scene-interact colliders
 * within radius, orders them by z and converts hazard types to Coin. The first pass flies each
 * coin to this object and raises the static OnMeetScenceInteractItem event on arrival. Later
 * passes leave coins in place, lined up on the player's x and released 0.08 seconds apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TransformCarrotControl : MonoBehaviour
{

    float time = 0.0f;
    public GameObject effectObj = null;
    float existTime = 15.0f;
    float radius = 4f;
    bool isStart = true;
    void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            // Roles below 100 take their duration from SaveDataManager; other roles keep the 15
            // second default.
            if(SaveDataManager.CurrentRoleID < 100)
            existTime = SaveDataManager.GetRoleIDDuration(SaveDataManager.CurrentRoleID);
        }
        EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform, (GameObject o) =>
        {
            effectObj = o;
        });
        InvokeRepeating("updateCarrot", 0f, 0.2f);
    }

    /// <summary>
    /// Runs each conversion pass as a coroutine so that later passes can spread their conversions
    /// across frames.
    /// </summary>
    void updateCarrot()
    {
        StopCoroutine(changeCarrot());
        StartCoroutine(changeCarrot());
    }
    IEnumerator changeCarrot()
    {

        // Only colliders on the scene-interact layer are hit.
        int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius, layerMask);
        // Pairwise swap sort into ascending z. It reads ScenceInteractItem from every hit, so each
        // collider on this layer must carry one. Example: z 3, 1, 2 becomes 1, 3, 2 after i 0, and
        // 1, 2, 3 after i 1.
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i; j < colliders.Length; j++)
            {
                if (colliders[i].GetComponent<ScenceInteractItem>().gameObject.transform.position.z > colliders[j].GetComponent<ScenceInteractItem>().gameObject.transform.position.z)
                {
                    Collider temp = colliders[i];
                    colliders[i] = colliders[j];
                    colliders[j] = temp;
                }
            }
        }
        PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        foreach (Collider c in colliders)
        {
            if (c != null)
            {
                ScenceInteractItem item = c.GetComponent<ScenceInteractItem>();
                // Items that already carry FlyObjControl are mid-flight from an earlier pass and
                // are skipped.
                if (item != null && c.GetComponent<FlyObjControl>() == null)
                {
                    if (item.InnerData.type == GameCommon.InteractItemType.SmallMonster || item.InnerData.type == GameCommon.InteractItemType.BigMonster ||
                        item.InnerData.type == GameCommon.InteractItemType.MagicMissile || item.InnerData.type == GameCommon.InteractItemType.Acanthosphere ||
                        item.InnerData.type == GameCommon.InteractItemType.Missile || item.InnerData.type == GameCommon.InteractItemType.ArmourMonster || 
                        item.InnerData.type == GameCommon.InteractItemType.Meteorolite)
                    {
                        // isStart is true only for the first pass, which has no yields, so all its
                        // conversions happen at once.
                        if (isStart)
                        {
                            item.ChangeItemType(GameCommon.InteractItemType.Coin);
                            DoFly(item);
                        }
                        else
                        {
                            Vector3 newPos = item.transform.position;
                            newPos.x = pb.transform.position.x;
                            if (item.InnerData.type == GameCommon.InteractItemType.MagicMissile || item.InnerData.type == GameCommon.InteractItemType.Meteorolite)
                            {
                                // Missiles and meteorites are also lifted by 0.15.
                                newPos.y = item.transform.position.y + 0.15f;
                            }
                            item.ChangeItemType(GameCommon.InteractItemType.Coin);
                            item.transform.position = newPos;
                            // The 0.08 second wait staggers later conversions in sorted order,
                            // lowest z first.
                            yield return new WaitForSeconds(0.08f);
                        }
                    }
                }
            }
        }
        isStart = false;
        time += 0.2f;
        yield break;
    }
    /// <summary>
    /// Disables the collider so the item cannot trigger contact again during flight. When
    /// FlyObjControl reports arrival, the item goes out through the static event, where
    /// ScenceInteractPlayerReceive scores it as a Coin.
    /// </summary>
    void DoFly(ScenceInteractItem si)
    {
        si.GetComponent<Collider>().enabled = false;
        si.gameObject.AddComponent<FlyObjControl>().StartMove(transform, 0, delegate
        {
            onMeetScenceInteractItem(si);
        });
    }
    public delegate void MeetScenceInteractItemHandler(ScenceInteractItem scenceInteractItem);

    /// <summary>
    /// Backing delegate for the static event; the add and remove accessors only combine handlers
    /// into it.
    /// </summary>
    private static MeetScenceInteractItemHandler onMeetScenceInteractItem;

    public static event MeetScenceInteractItemHandler OnMeetScenceInteractItem
    {
        add
        {
            onMeetScenceInteractItem += value;
        }
        remove
        {
            onMeetScenceInteractItem -= value;
        }
    }
}
