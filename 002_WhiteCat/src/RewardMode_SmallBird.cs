/*
 * Tracks hits on a spawned target. Each trigger contact from a bullet or shield clone costs one
 * hit point. At zero, a bullet hit renames the target to a name RewardMode_Shot's click handler
 * destroys, swaps its box collider for a sphere and tweens it away, while a shield hit destroys
 * it. Contact with the player ends shooting and restarts it after 5 seconds if the game is still
 * in reward mode.
 */
using UnityEngine;
using System.Collections;
using DataTable;

//囚犯小鸟(已改)
public class RewardMode_SmallBird : MonoBehaviour
{
    //血量
    int BirdBlood;
    
    // Use this for initialization
    void Start()
    {
        // Hit points come from the object's name: 1, 2 or 3; any other name leaves them at 0.
        if (transform.name == "SmallBird")
        {
            BirdBlood = 1;
        }
        else if(transform.name == "MiddleBird")
        {
            BirdBlood = 2;
        }
        else if (transform.name == "BigBird")
        {
            BirdBlood = 3;
        }
    }
    void Update()
    {
       
    }

    //碰撞检测
    void OnTriggerEnter(Collider mycollider)
	{
		if(mycollider.name == "paopao_gongji(Clone)")
		{
            Debuger.Log("Duang,Duang");
			EffectAssetManager.CreateEffect("paopao_baozha",transform.localPosition,(o)=>{EffectAssetManager.DestroyEffect(o,1);});
			BirdBlood--;
			// Starting from 0, the first hit gives -1, which already counts as defeated.
			if(BirdBlood <= 0)
			{
                transform.name = "paopao_guai(Clone)";
                EffectAssetManager.CreateEffect("paopao_guai",transform);
                Destroy(gameObject.GetComponent<BoxCollider>());
                // The sphere collider gives the click raycast in RewardMode_Shot something to hit.
                gameObject.AddComponent<SphereCollider>().radius = 0.5f;
                // Moves over 4 seconds to x 0, y 2001 and 9 units further along z.
                TweenPosition.Begin(gameObject,4.0f,new Vector3(0,2001,transform.position.z + 9));
                Destroy(mycollider.gameObject);
			}
		}
		else if(mycollider.name == "item_04_hudun(Clone)")
		{
			EffectAssetManager.CreateEffect("paopao_baozha",transform.localPosition,(o)=>{EffectAssetManager.DestroyEffect(o,1);});
			BirdBlood--;
            if (BirdBlood <= 0)
			{
                Destroy(gameObject);
				EffectAssetManager.CreateEffect("paopao_guai",transform);
                transform.name = "paopao_guai(Clone)";
                Destroy(mycollider.gameObject);
			}
		}
		else if(mycollider.name == "role_01_grace")
		{
            RewardMode_Shot.Instance.ShotEnd();
            // The coroutine runs on the shooter, so it keeps going even if this target is
            // destroyed first.
            RewardMode_Shot.Instance.StartCoroutine(WaitTime());
		}
		// Runs on every trigger contact, whether or not it cost a point, so each contact schedules
		// another destroy.
		Destroy(gameObject,4.5f);
	}

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(5);
        if (GameFlow.Instance.CurrentState == (long)GameState.RewardMode)
            RewardMode_Shot.Instance.ShotStart();
    }
}
