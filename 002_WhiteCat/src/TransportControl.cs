/*
 * Runs a portal item. Start decides from the item's data whether it becomes a boss portal or
 * vanishes. InitTransport shrinks the player and moves it into the portal, and after 1.7 seconds
 * the game switches to boss or travel mode and the portal is destroyed.
 */
using UnityEngine;
using System.Collections;

public class TransportControl : MonoBehaviour {
    private PlayerBehaviour pb;
    private bool bossMode = false;
    
    void Start()
    {
		ScenceInteractItem sItem = this.GetComponent<ScenceInteractItem>();
		// simpleData holds a percent chance: "30" keeps the portal with bossMode on for 30 rolls
		// in 100 (Random.Range(0,100) gives 0 to 99) and destroys it otherwise; empty data always
		// gives a plain travel portal.
		if(!string.IsNullOrEmpty(sItem.InnerData.simpleData)){
			int percent = System.Convert.ToInt16(sItem.InnerData.simpleData);
			if(Random.Range(0,100) < percent){
				bossMode = true;
			}else{
				Destroy(gameObject);
			}
		}else{
			bossMode = false;
		}
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        gameObject.GetComponent<BoxCollider>().center -= new Vector3(0, 0, 0.8f);
    }

    public void InitTransport()
    {
        pb.AnimStats.StopAnimation();
        StartCoroutine("PlayAnimation");
    }

    IEnumerator PlayAnimation()
    {
        RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
        iTween.ScaleTo(pb.gameObject, Vector3.zero, 2f);
        iTween.MoveTo(pb.gameObject,transform.position,1.7f);
        pb.AnimStats.JumpAnimation06(0.5f);
        yield return new WaitForSeconds(1.7f);

		if(bossMode){
			GameFlow.Instance.SetState((long)GameState.BossMode);
			AudioController.Instance.Play(GameCommon.SoundID.IntoTravel, false);
		}else{
        	GameFlow.Instance.SetState((long)GameState.TravelMode);
			AudioController.Instance.Play(GameCommon.SoundID.IntoTravel, false);
		}

        Destroy(gameObject);
    }
   
}
