/*
 * Runs a sword power-up on the object it is attached to. Start attaches an effect to the local
 * player and calls ProduceMissle every 0.3 seconds. Each tick strikes every eligible enemy ahead
 * within radius 4 by spawning a XUEREN item in front of this object and calling showScore on the
 * enemy. showScore updates the bonus label, removes or kills the enemy and updates the score.
 * monsterNum and findNullNum carry a combo count across ticks.
 */
using UnityEngine;

public class TransformSwordControl : MonoBehaviour {

    float time = 0;

    public GameObject effectObj;

    float existTime = 15;

    float radius = 4;

    // Use this for initialization
    void Start () {

	    if(GameFlow.Instance.LocalPlayerObj && SaveDataManager.CurrentRoleID < 100)
	    {
	        existTime = SaveDataManager.GetRoleIDDuration(SaveDataManager.CurrentRoleID);
	    }

	    EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform, (o) =>
        {
            effectObj = o;
        });

        InvokeRepeating("ProduceMissle",0,0.3f);
    }

    int monsterNum = 0;

    int findNullNum = 0;
    
    void ProduceMissle()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;
            Collider[] colliders = Physics.OverlapSphere(transform.position, radius, layerMask);

            int missleProduceNum = 0;
            foreach (Collider co in colliders)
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
                        // Only enemies ahead of this object on z are struck; one XUEREN item is
                        // created per struck enemy, 0.5 up and 0.6 ahead of this object.
                        if (sx.gameObject.transform.position.z > transform.position.z)
                        {
                            AudioController.Instance.Play(GameCommon.SoundID.TransformMissile, false);
                            Vector3 startPos = new Vector3(transform.position.x, transform.position.y + 0.5f,
                                transform.position.z + 0.6f);
                            ScenceInteractObjectManager.Instance.CreatItem(
                                GameCommon.InteractItemType.XUEREN, startPos, -1);
                            missleProduceNum++;
                            monsterNum++;

                            showScore(sx);
                        }
                    }
                }
            }

            // Once the counter has reached 4, the next empty tick zeroes the combo; this is the
            // fifth empty tick since the last reset, and empty ticks need not be consecutive.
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

    }

    void showScore(ScenceInteractItem item)
    {
        UI_Main ui = UIManager.Instance.GetUI("UI_Main") as UI_Main;
        ui._addBianshenName.gameObject.SetActive(true);
        ui._addBianshenName.spriteName = "UI_Menu_zhiguizhan";
        var titween = ui._addBianshenName.GetComponent<UITweener>();
        titween.ResetToBeginning();
        titween.Play();

        ui._addLabel.gameObject.SetActive(true);
        // Shows 450 times the combo count, e.g. 900 for the second enemy struck since the last
        // reset.
        ui._addLabel.text = (450 * monsterNum).ToString();
        var LabelTween = ui._addLabel.GetComponent<UITweener>();
        LabelTween.ResetToBeginning();
        LabelTween.Play();

        // The callback frees the effect after 2 seconds and destroys the enemy unless it is a
        // TISHEN_YINGER, which is handled below instead.
        EffectAssetManager.CreateEffect("jianhen", item.gameObject.transform.position, (o) =>
        {
           Destroy(o,2f);
            if (item.gameObject != null && item.InnerData.type != GameCommon.InteractItemType.TISHEN_YINGER)
            {
                Destroy(item.gameObject);
            }
        });

        // A TISHEN_YINGER stays in the scene: removing its BoxCollider keeps that collider out of
        // later scans, and its "dead" clip plays if its child Animation has one.
        if (item.InnerData.type == GameCommon.InteractItemType.TISHEN_YINGER)
        {
            Destroy(item.gameObject.GetComponent<BoxCollider>());
            Animation anim = Helper.GetComponentInChildren<Animation>(item.gameObject, false);
            if (anim)
            {
                foreach(AnimationState ast in anim)
                {
                    if(ast.name == "dead")
                    {
                        anim.Play("dead");
                    }
                }
            }
        }

        // Each struck enemy adds 2 to the round's monster count before the score is re-read and
        // broadcast.
        GameFlow.Instance.OneTurnData.monsters = GameFlow.Instance.OneTurnData.monsters + 2;

        int dayScore = RewardAssetManager.Instance.CurrentScore();

        UIManager.UIEventNotify(UIEventType.ShowPoints, dayScore);

    }
    
   
}
