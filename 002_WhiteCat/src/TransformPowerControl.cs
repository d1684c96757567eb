/*
 * Pulls nearby enemies into this object as bombs. Start sets up a player effect and runs OnUpdate
 * every 0.05 seconds. Each tick scans a radius of 4 on the scene-interaction layer and turns
 * matching enemies into bombs. DoFly carries each BOMB_DEAD item here, then raises the static
 * OnMeetScenceInteractItem event.
 */
using UnityEngine;
using System.Collections;

public class TransformPowerControl : MonoBehaviour {


    public delegate void MeetScenceInteractItemHandler(ScenceInteractItem scenceInteractItem);

    /// <summary>
    /// Static, so handlers added through the event are shared by every instance and stay until
    /// removed.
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

    float time = 0;

    public GameObject effectObj;

    float existTime = 15;

	float radius = 4;

	bool isStart = true;

    // Use this for initialization
    void Start () {

	    // existTime takes the saved role's duration only when a local player exists and the role
	    // id is below 100; otherwise it stays 15.
	    if(GameFlow.Instance.LocalPlayerObj && SaveDataManager.CurrentRoleID < 100)
	    {
	        existTime = SaveDataManager.GetRoleIDDuration(SaveDataManager.CurrentRoleID);
	    }

	    EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform, (o) =>
        {
            effectObj = o;
        });

        InvokeRepeating("OnUpdate", 0, 0.05f);
    }

    //炸弹召唤
    void OnUpdate()
    {
        int stateNum = 0;
        int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius, layerMask);
        PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();

        foreach (Collider co in colliders)
        {
            if (co != null)
            {
                ScenceInteractItem sx = co.GetComponent<ScenceInteractItem>();
                FlyObjControl fControl = co.GetComponent<FlyObjControl>();
                if (sx != null && fControl == null)
                {
                    if (sx.InnerData.type == GameCommon.InteractItemType.TISHEN_YINGER ||
                        sx.InnerData.type == GameCommon.InteractItemType.TISHEN_MIZHU || 
                        sx.InnerData.type == GameCommon.InteractItemType.TISHEN_TONGZI || 
                        sx.InnerData.type == GameCommon.InteractItemType.SKELETON_SOLIDER || 
                        sx.InnerData.type == GameCommon.InteractItemType.SLIMEFLY || 
                        sx.InnerData.type == GameCommon.InteractItemType.ZOMBIE_BULLY || 
                        sx.InnerData.type == GameCommon.InteractItemType.HORNET)
                    {
							// On the first tick every matching enemy in range becomes a dead bomb
							// and flies in. isStart is cleared after the loop, so later each found
							// enemy has a 1 in 10 chance (Random.Range(0,10) gives 0 to 9, and
							// only 1 qualifies) of becoming an idle bomb instead.
							if (isStart)
							{
								sx.ChangeItemType(GameCommon.InteractItemType.BOMB_DEAD, 0);
								DoFly(sx);
							}
							else
							{
								stateNum = Random.Range(0, 10);
								if (stateNum == 1)
								{
									// The idle bomb is moved onto the player's x position, then
									// rocked by a ping-pong iTween rotation shake of 50 on x over
									// 1 second.
									Vector3 iPos = sx.transform.position;
									iPos.x = pb.transform.position.x;
									if (sx.InnerData.type == GameCommon.InteractItemType.ZOMBIE)
									{
										iPos.y = sx.transform.position.y + 0.2f;
									}

									sx.ChangeItemType(GameCommon.InteractItemType.BOMB_IDLE, 0);

									sx.transform.position = iPos;
									Hashtable dic = new Hashtable();
									dic.Add("x", 50);
									dic.Add("time", 1f);
									dic.Add("looptype", iTween.LoopType.pingPong);
									dic.Add("easeType", iTween.EaseType.linear);
									iTween.ShakeRotation(sx.gameObject, dic);

								}
								else
								{
									sx.ChangeItemType(GameCommon.InteractItemType.BOMB_DEAD, 0);
									DoFly(sx);
								}
							}
                    }
                }
            }
        }

        isStart = false;
    }

    void DoFly(ScenceInteractItem si)
    {
        // Disabling the collider, together with the FlyObjControl the scan checks for, keeps the
        // item from being picked up again on later ticks.
        si.collider.enabled = false;
        si.gameObject.AddComponent<FlyObjControl>().StartMove(this.transform, 0, () =>
        {
            onMeetScenceInteractItem(si);
        });
    }
}
