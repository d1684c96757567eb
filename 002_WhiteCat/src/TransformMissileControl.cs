/*
 * Runs a short-lived missile power-up on the object it is attached to. Start attaches an effect to
 * the local player and calls ProduceMissle every 0.8 seconds. Each tick launches one homing
 * missile per eligible enemy that is ahead and within radius. showScore plays a fire effect and,
 * for non-pet missiles, updates the bonus label and the score. monsterNum and findNullNum carry a
 * combo count across ticks, and the seventh tick removes the effect and this component.
 */
using UnityEngine;
using System.Collections;

public class TransformMissileControl : MonoBehaviour {

    float time = 0;

    public GameObject effectObj;

    float existTime = 5;

    float radius = 5;

    // Use this for initialization
    GameObject effectFire;
    void Start () {

        EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform, (o) =>
        {
            effectObj = o;
        });

        InvokeRepeating("ProduceMissle",0,0.8f);
    }

    int monsterNum = 0;

    int findNullNum = 0;

    //创造火箭
    public bool isPetMissile = false;
    
    void ProduceMissle()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            // The bit mask limits OverlapSphere to the scene-interaction layer, so only colliders
            // on that layer within 5 units are examined.
            int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
            Collider[] colliders = Physics.OverlapSphere(transform.position, radius, layerMask);

            int missleProduceNum = 0;
            foreach(Collider co in colliders)
            {
                ScenceInteractItem sx = co.GetComponent<ScenceInteractItem>();
                FlyObjControl fControl = co.GetComponent<FlyObjControl>();
                // Items that already carry FlyObjControl are skipped, and so are colliders without
                // a ScenceInteractItem.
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
                        // Only enemies with a larger z than this object get a missile.
                        if (sx.gameObject.transform.position.z > transform.position.z)
                        {
                            if (sx != null)
                            {
                                AudioController.Instance.Play(GameCommon.SoundID.TransformMissile, false);
                               //判断是否有宠物
                               Vector3 startPos ;
                               if (!isPetMissile)
                               {
                                   startPos = new Vector3(transform.position.x, transform.position.y + 0.5f,
                                       transform.position.z + 0.6f);
                               }
                               else
                               {
                                   var pBehaviour = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
                                   // The pet variant launches from the fourth entry of FollowPets,
                                   // 0.7 ahead in z, instead of 0.5 up and 0.6 ahead of this
                                   // object.
                                   var petObj = pBehaviour.FollowPets[3].gameObject;
                                   startPos = new Vector3(petObj.transform.position.x, petObj.transform.position.y, petObj.transform.position.z +0.7f);
                               }
                                ScenceInteractItem sl = ScenceInteractObjectManager.Instance.CreatItem(
                                    GameCommon.InteractItemType.TransformMissile,startPos, -1);
                                sl.gameObject.AddComponent<MissileFlyControl>().FollowMove(sx,0.0025f);
                                // Each enemy gets its own missile, so a tick that finds three
                                // enemies launches three missiles and raises monsterNum by three.
                                missleProduceNum++;
                                monsterNum++;
                                showScore(sl.gameObject);
                            }
                        }
                    }
                }
            }
            
            // findNullNum counts empty ticks and is not cleared by productive ones. On the fifth
            // empty tick since the last reset (counter already at 4), the combo monsterNum drops
            // to 0 and the counter restarts at 1.
            if (missleProduceNum <= 0)
            {
                if (findNullNum >= 4)
                {
                    monsterNum = 0;
                    findNullNum = 0;
                }
                findNullNum++;
            }
        }

        // Lifetime is counted in ticks: adding 0.8 per tick first exceeds existTime of 5 on the
        // seventh tick (5.6, at 4.8 seconds), which destroys the effect and this component. This
        // check runs even when there is no local player.
        time = time + 0.8f;
        if (time >  existTime)
        {
            if (effectObj)
            {
                Destroy(effectObj);
            }
            Destroy(this);
        }
       
    }
    
    IEnumerator effectStart(GameObject ob)
    {
        if (ob != null) ob.SetActive(false);
        yield return new WaitForSeconds(0.03f);
        if (ob != null) ob.SetActive(true);
    }

    void showScore(GameObject item)
    {
        EffectAssetManager.CreateEffect("fire_feidan",item.gameObject.transform, (o) =>
        {
            effectFire = o;
        });

        // effectStart gets whatever effectFire holds at this moment, which is only what a
        // CreateEffect callback last assigned; effectStart turns that object off and back on 0.03
        // seconds later, skipping null.
        StartCoroutine("effectStart", effectFire);

        if (!isPetMissile)
        {

            UI_Main ui = UIManager.Instance.GetUI("UI_Main") as UI_Main;
            ui._addBianshenName.gameObject.SetActive(true);
            ui._addBianshenName.spriteName = "UI_Menu_shangangpao";
            var titween = ui._addBianshenName.GetComponent<UITweener>();
            titween.ResetToBeginning();
            titween.Play();

            ui._addLabel.gameObject.SetActive(true);
            // Shows 450 per missile in the current combo, e.g. 1350 for the third missile since
            // the last reset.
            ui._addLabel.text = (450 * monsterNum).ToString();
            var LabelTween = ui._addLabel.GetComponent<UITweener>();
            LabelTween.ResetToBeginning();
            LabelTween.Play();

            // Each non-pet missile adds 3 to the round's monster count; the current score is then
            // re-read and broadcast.
            GameFlow.Instance.OneTurnData.monsters = GameFlow.Instance.OneTurnData.monsters + 3;

            int dayScore = RewardAssetManager.Instance.CurrentScore();

            UIManager.UIEventNotify(UIEventType.ShowPoints, dayScore);
        }
    }
}
