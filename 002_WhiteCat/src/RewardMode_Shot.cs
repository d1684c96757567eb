/*
 * Runs a shooting reward round. ShotReady finds the 3D camera, attaches two effects to it and
 * starts two repeating timers: one fires bullets from Shotpos every ShotSpeed seconds, the other
 * spawns targets every 3 seconds. Update raycasts from that camera on each left click and destroys
 * hit objects whose names match three clone names. ShotEnd cancels both timers and clears the
 * camera, which also stops click handling. The static Instance lets spawned targets call ShotEnd
 * and ShotStart.
 */
using UnityEngine;
using DataTable;

public class RewardMode_Shot : MonoBehaviour 
{
    public Transform Shotpos;
    public static RewardMode_Shot Instance = null;
	GameObject Bullet;
	GameObject Camera3D;
    string[] BirdName = {
        "monster_08_feiniao",
        "monster_08_feiniao",
        "monster_08_feiniao"
	};
    public float ShotSpeed = 1.5f; //子弹飞行速度
	void Awake()
	{
        Instance = this;
        // Each time this component awakes, the collected chip count is set to 100.
        SaveDataManager.CollectPetchip = 100;
	}
	void Start () 
	{
		
	}
	
	void Update () 
	{
        //射击检测
        if (Input.GetMouseButtonDown(0) && Camera3D != null)
        {
            Debuger.Log("点击？");
			Ray beam = Camera3D.camera.ScreenPointToRay(Input.mousePosition);
			Debuger.Log(Camera3D.camera.name);
			RaycastHit hitObj = new RaycastHit();      
            if (Physics.Raycast(beam,out hitObj))
            {
				// Hits on objects with any other name are ignored.
				if (hitObj.collider.name == "paopao_guai(Clone)" || hitObj.collider.name == "monster_01_xiaociqiu(Clone)" || hitObj.collider.name == "monster_01_daciqiu(Clone)")
                {
                    Destroy(hitObj.collider.gameObject);
                }
					
            }
        }
	}

    //开始射击
    public void ShotStart()
    {
        // First shot fires at once; the repeat interval is read from ShotSpeed only at this call.
        InvokeRepeating("Shot", 0, ShotSpeed);
    }


    //开始生成道具
    public void ShotReady()
    {
        ShotStart();
		Camera3D = GameObject.Find("Main3DCamera(Clone)");
		EffectAssetManager.CreateEffect("paopao_suduxian",Camera3D.transform);
		EffectAssetManager.CreateEffect("paopao_xingxing",Camera3D.transform);
        // Targets first appear after 1 second, then every 3 seconds.
        InvokeRepeating("InsBird", 1, 3);
    }
   

	//子弹射击
    void Shot()
    {
        // ShotSpeed picks the bullet: 1.5 loads from the effects folder at 0.3 scale, 1 loads from
        // the items folder, any other value fires nothing.
        if (ShotSpeed == 1.5)
        {
            Bullet = NGUITools.AddChild(Shotpos.gameObject, AssetLoader.Instance.LoadAsset("paopao_gongji", "Prefabs/Effects/") as GameObject);
            Bullet.transform.localPosition = new Vector3(0, 0, 0);
			Bullet.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
            Bullet.rigidbody.AddForce(Vector3.forward * 200f);
            DestoryBullet();
        }
        else if (ShotSpeed == 1)
        {
            Bullet = NGUITools.AddChild(Shotpos.gameObject, AssetLoader.Instance.LoadAsset("paopao_gongji", "Prefabs/Items/") as GameObject);
            Bullet.transform.localPosition = new Vector3(0, 0, 0);
            Bullet.rigidbody.AddForce(Vector3.forward * 200f);
            DestoryBullet();
        }
    }

	//射击结束
    public void ShotEnd()
    {
        CancelInvoke("Shot");
        CancelInvoke("InsBird");
        Camera3D = null;
    }

    //销毁子弹
    void DestoryBullet()
    {
        if (Bullet != null)
        {
            // Each bullet is destroyed 1.3 s after firing; Bullet holds only the latest one.
            Destroy(Bullet, 1.3f);
        }
    }

    //生成囚犯Npc
    void InsBird()
    {
        // Integer Random.Range excludes the maximum, so 1 or 2 targets spawn per tick, each using
        // index 0, 1 or 2.
        int randomCount = Random.Range(1, 3);
        for (int i = 0; i < randomCount; i++)
        {
            int birdIndex = Random.Range(0, 3);
            // Position: x 0, height between 2000.2 and 2002.5, and z 6 units past the local z of
            // Shotpos's parent.
            GameObject newBird = Instantiate(AssetLoader.Instance.LoadAsset(BirdName[birdIndex], "Prefabs/Items/"),
                new Vector3(0, Random.Range(2000.2f, 2002.5f), Shotpos.parent.localPosition.z + 6),
                Quaternion.identity) as GameObject;
            // The trigger box collider lets bullets reach RewardMode_SmallBird.OnTriggerEnter.
            newBird.AddComponent<RewardMode_SmallBird>();
			newBird.AddComponent<BoxCollider>().isTrigger = true;
			newBird.GetComponent<BoxCollider>().size = new Vector3(0.48f,0.57f,0.5f);
			newBird.transform.localEulerAngles = new Vector3(0,-180,0);
        }
    }
	
}
