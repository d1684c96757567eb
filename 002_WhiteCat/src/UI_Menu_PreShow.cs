/*
 * Spawns, positions, animates and removes the 3D models shown in menu previews: a main role and
 * its transformed form, a combined fit model, two fit roles, up to four pets and a mount. Each
 * kind is held in its own field or slot array, and the methods that create role, pet or mount
 * models first destroy whatever that field or slot holds, so one object per slot is kept. Slot
 * methods take a 1-based positionID and index the arrays with positionID - 1. Each role, pet and
 * mount model gets a UI_Menu_Preview component so dragging rotates it. The transform and fit-merge
 * sequences swap or shrink the current models over several seconds through a coroutine and iTween
 * completion callbacks.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

public class UI_Menu_PreShow : MonoBehaviour
{
    private GameObject Role;
    /// <summary>
    /// Single combined fit model built by RoleTransformFit; RoleFitChange with RoleID 2 recolors
    /// its renderers.
    /// </summary>
    private GameObject RoleFitObject;//皮肤拼接

    /// <summary>
    /// Set by SetPetToCenter and toggled by ShowCurrentPet.
    /// </summary>
    public GameObject CurrentShowPet;//当前展示宠物

    private GameObject Mount;
    private GameObject player;
    /// <summary>
    /// Shared scratch reference reused by every animation method, so it always points at whichever
    /// model was animated last.
    /// </summary>
    private Animation _animation;
    public RenderTexture texture;

    //皮肤拼接变换贴图用
    private SkinnedMeshRenderer[] skinRenders;
    private Material changeTarget;
    private Material changeTarget1;



    /// <summary>
    /// Role ID for the Transform coroutine, which is started by name without arguments and reads
    /// the ID from here.
    /// </summary>
    public int ShowRoleID;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static UI_Menu_PreShow Instance = null;

    void Awake()
    {
        Instance = this;
    }

    //展示主角
    public void RoleShow(int RoleID)
    {
        Debuger.Log(RoleID);
        // Stops a pending transform so that, after its 2.8 second wait, it cannot destroy this new
        // model and replace it with a transformed one.
        StopCoroutine("Transform");

        if (Role != null)
        {
            Destroy(Role);
        }
        Role = PlayerAssetManager.CreatRole(RoleAssetmanager.Instance.GetRoleModel(RoleID),16);
        // Roles with IDs above 100 are enlarged to 6x; lower IDs keep the scale given at creation.
        if (RoleID > 100)
        {
            Role.transform.localScale = new Vector3(6, 6, 6);
        }
        Debuger.Log("创建了角色！");

        if (Role.GetComponent<UI_Menu_Preview>() == null)
        {
            Role.AddComponent<UI_Menu_Preview>();
        }
        // A freshly added Animation component has no clips, so nothing plays; the intro coroutine
        // runs only when the model already has one.
        if (Role.GetComponent<Animation>() == null)
        {
            Role.AddComponent<Animation>();
        }
        else
        {
            StartCoroutine("PlayAnimation");
        }
    }
    //展示动画
    IEnumerator PlayAnimation()
    {
        _animation = Role.GetComponent<Animation>();
        // The intro clip plays only while the UI_SelRole panel is open; otherwise IsPlaying below
        // is false at once and the model goes straight to its looping stand clip.
        if (UIManager.Instance.IsShowing("UI_SelRole") && _animation["ui_1"] != null)
        {
            _animation["ui_1"].layer = 2;                // 动画的层级,层级越高，动画优先级越高
            _animation["ui_1"].wrapMode = WrapMode.Once; //循环模式
            _animation["ui_1"].speed = 0.5f;
            _animation.Play("ui_1");
            Debuger.Log(_animation + "角色动画" + _animation.clip + "速度" + _animation["ui_1"].speed);
        }
        Debuger.Log(_animation.IsPlaying("ui_1"));
        // Waits frame by frame until the one-shot intro clip ends, then crossfades into stand.
        while (_animation.IsPlaying("ui_1"))
        {
            yield return null;
        }
        if (_animation["stand"] != null)
        {
            _animation.CrossFade("stand");
            _animation["stand"].wrapMode = WrapMode.Loop;
            _animation["stand"].speed = 0.5f;
            Debuger.Log(_animation + "角色动画" + _animation.clip + "速度" + _animation["stand"].speed);
        }
        yield return null;
    }

    //变身展示
    public void RoleTransform(int RoleID)
    {
        ShowRoleID = RoleID;
        StartCoroutine("Transform");
    }
    IEnumerator Transform()
    {
        // Requires Role to exist and to have an Animation with a "bianshen" clip; the indexers
        // below are used without null checks.
        _animation = Role.GetComponent<Animation>();
        _animation["bianshen"].layer = 2;                // 动画的层级,层级越高，动画优先级越高
        _animation["bianshen"].wrapMode = WrapMode.Once; //循环模式
        _animation.Play("bianshen");

        // The ID is concatenated into the effect name, so ShowRoleID 3 gives "bbt_UI_bs_an03_all";
        // the effect is destroyed 4 seconds after it is created.
        string effectName = "bbt_UI_bs_an0" + ShowRoleID + "_all";
        EffectAssetManager.CreateEffect(effectName, new Vector3(0, 0, 0), delegate(GameObject o) { Destroy(o, 4f); });

        // The old model keeps playing its transform clip for 2.8 seconds before it is destroyed
        // and the "_robot" variant takes its place.
        yield return new WaitForSeconds(2.8f);
        if (Role != null)
        {
            Destroy(Role);
        }
        Role = PlayerAssetManager.CreatRole(RoleAssetmanager.Instance.GetRoleModel(ShowRoleID) + "_robot",16);

        Role.AddComponent<UI_Menu_Preview>();
        _animation = Role.GetComponent<Animation>();
        if (UIManager.Instance.IsShowing("UI_SelRole") && _animation["bianshen"] != null)
        {
            _animation["bianshen"].layer = 2;                 //动画的层级,层级越高，动画优先级越高
            _animation["bianshen"].wrapMode = WrapMode.Once;  //循环模式
            _animation.Play("bianshen");
            Debuger.Log(_animation + "角色动画" + _animation.clip + "速度" + _animation["bianshen"].speed);
        }
        // The null check covers a robot model without an Animation component, in which case the
        // loop ends at once.
        while (_animation != null && _animation.IsPlaying("bianshen"))
        {
            yield return null;
        }
        if (_animation["stand"] != null)
        {
            _animation.CrossFade("stand");
            _animation["stand"].wrapMode = WrapMode.Loop;
            _animation["stand"].speed = 0.5f;
            Debuger.Log(_animation + "角色动画" + _animation.clip + "速度" + _animation["stand"].speed);
        }

    }


    //展示拼接角色
    public void RoleTransformFit(int RoleFitID)
    {
        Debuger.Log(RoleFitID);

        if (RoleFitObject != null)
        {
            Destroy(RoleFitObject);
        }
        RoleFitObject = PlayerAssetManager.CreatRole("BBT_ZZG_FIT",16);
        Debuger.Log("创建了角色！");
        // Only RoleFitID 0 moves the model to z 0.1 and scales it to 8x; other IDs keep the
        // placement given at creation.
        if (RoleFitID == 0)
        {
            RoleFitObject.transform.localPosition = new Vector3(0, 0, 0.1f);
            RoleFitObject.transform.localScale = new Vector3(8, 8, 8);
        }


        if (RoleFitObject.GetComponent<UI_Menu_Preview>() == null)
        {
            RoleFitObject.AddComponent<UI_Menu_Preview>();
        }
        if (RoleFitObject.GetComponent<Animation>() == null)
        {
            RoleFitObject.AddComponent<Animation>();
        }
        else
        {
            _animation = RoleFitObject.GetComponent<Animation>();
            Debuger.Log(_animation.IsPlaying("RoleTransformFit"));

            if (_animation["stand"] != null)
            {
                _animation.CrossFade("stand");
                _animation["stand"].wrapMode = WrapMode.Loop;
                _animation["stand"].speed = 0.5f;
                Debuger.Log(_animation + "角色动画" + _animation.clip + "速度" + _animation["stand"].speed);
            }
        }
    }

    //皮肤拼接变换贴图
    public void RoleFitChange(int RoleID)
    {

        // IDs 0 and 1 recolor the renderers of one fit role and need that FitRoles slot filled; ID
        // 2 recolors the combined fit model with two materials; any other ID reuses the renderers
        // and materials left by the previous call.
        if (RoleID == 0)
        {
            changeTarget = AssetLoader.Instance.LoadMaterial("BBT_RB_GRAY", "Prefabs/Materials/");
            skinRenders = FitRoles[0].GetComponentsInChildren<SkinnedMeshRenderer>();
        }
        if (RoleID == 1)
        {
            changeTarget = AssetLoader.Instance.LoadMaterial("role_02_ZZG_suo", "Prefabs/Materials/");
            skinRenders = FitRoles[1].GetComponentsInChildren<SkinnedMeshRenderer>();
        }
        if (RoleID == 2)
        {
            changeTarget = AssetLoader.Instance.LoadMaterial("BBT_RB_GRAY", "Prefabs/Materials/");
            changeTarget1 = AssetLoader.Instance.LoadMaterial("ZZG_RB_GRAY", "Prefabs/Materials/");
            skinRenders = RoleFitObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        }


        // The first renderer gets changeTarget and the second gets changeTarget1; any further
        // renderers keep their materials. Setting sharedMaterial swaps the renderer's material
        // reference without creating a per-renderer copy.
        for (var i = 0; i < skinRenders.Length; i++)
        {
            if (i == 0)
            {
                skinRenders[i].sharedMaterial = changeTarget;
            }
            else if (i == 1)
            {
                skinRenders[i].sharedMaterial = changeTarget1;
            }
        }

    }

    //拼接主角
    public void RoleFit(int RoleID, int positionID)
    {
        Debuger.Log(RoleID);

        // FitRoles has two slots, so positionID must be 1 or 2; any other value throws here,
        // before the switch is reached.
        if (FitRoles != null && FitRoles[positionID - 1] != null)
        {
            Destroy(FitRoles[positionID - 1]);
        }
        FitRoles[positionID - 1] = PlayerAssetManager.CreatRole(RoleAssetmanager.Instance.GetRoleModel(RoleID),16);
        var Pos = new Vector3();
        var Rot = new Vector3();

        switch (positionID)
        {
            case 1:
                Pos = new Vector3(-0.42f, 0f, -0.099f);
                Rot = new Vector3(0, 148.256f, 0);
                break;
            case 2:
                Pos = new Vector3(0.39f, 0f, -0.139f);
                Rot = new Vector3(0, 213.415f, 0);
                break;
            case 3:
                Pos = new Vector3(-0.448f, 0.275f, 0f);
                Rot = new Vector3(0, 148.256f, 0);
                break;
            case 4:
                Pos = new Vector3(0.448f, 0.275f, 0f);
                Rot = new Vector3(0, 148.256f, 0);
                break;
            default:
                Pos = new Vector3(-0.248f, 0.575f, 0f);
                Rot = new Vector3(0, 148.256f, 0);
                break;
        }
        FitRoles[positionID - 1].transform.localPosition = Pos;
        FitRoles[positionID - 1].transform.localScale = new Vector3(5f, 5f, 5f);
        // Rotation is set in world space, while position and scale are local.
        FitRoles[positionID - 1].transform.rotation = Quaternion.Euler(Rot);
        Debuger.Log("创建了角色！");


        if (FitRoles[positionID - 1].GetComponent<UI_Menu_Preview>() == null)
        {
            FitRoles[positionID - 1].AddComponent<UI_Menu_Preview>();
        }
        if (FitRoles[positionID - 1].GetComponent<Animation>() == null)
        {
            FitRoles[positionID - 1].AddComponent<Animation>();
        }
        else
        {
            _animation = FitRoles[positionID - 1].GetComponent<Animation>();
            Debuger.Log(_animation.IsPlaying("RoleFit"));

            if (_animation["stand"] != null)
            {
                _animation.CrossFade("stand");
                _animation["stand"].wrapMode = WrapMode.Loop;
                _animation["stand"].speed = 0.5f;
                Debuger.Log(_animation + "角色动画" + _animation.clip + "速度" + _animation["stand"].speed);
            }
        }
    }

    //拼接关闭时候的动画
    public void RoleFitMove()
    {

        // Each 11-point path zigzags from one fit role's side to the other: x steps by 0.174, y
        // rises by 0.062 per point and z swings by ±0.3. For example, the left path ends at (0,
        // -0.075 + 0.062 * 10, 0.3) = (0, 0.545, 0.3), and the right path mirrors x and z.
        var RolepathLeft = new Vector3[11];
        var RolepathRight = new Vector3[11];

        var GuangqiuPathLeft = new Vector3[2];
        var GuangqiuPathRight = new Vector3[2];

        float xOffest = 0.174f;
        float yOffest = 0.062f;
        float zOffest = 0.3f;



        RolepathLeft[0] = new Vector3(-0.348f, -0.075f, 0);
        RolepathLeft[1] = new Vector3(-0.348f + xOffest, -0.075f + yOffest, 0 + zOffest);
        RolepathLeft[2] = new Vector3(-0.348f + xOffest * 2, -0.075f + yOffest * 2, 0 + zOffest * 2);
        RolepathLeft[3] = new Vector3(-0.348f + xOffest * 3, -0.075f + yOffest * 3, 0 + zOffest);
        RolepathLeft[4] = new Vector3(0.348f, -0.075f + yOffest * 4, 0);
        RolepathLeft[5] = new Vector3(-0.348f + xOffest * 3, -0.075f + yOffest * 5, 0 - zOffest);
        RolepathLeft[6] = new Vector3(-0.348f + xOffest * 2, -0.075f + yOffest * 6, 0 - zOffest * 2);
        RolepathLeft[7] = new Vector3(-0.348f + xOffest, -0.075f + yOffest * 7, 0 - zOffest);
        RolepathLeft[8] = new Vector3(-0.348f, -0.075f + yOffest * 8, 0);
        RolepathLeft[9] = new Vector3(-0.348f + xOffest, -0.075f + yOffest * 9, 0 + zOffest);
        RolepathLeft[10] = new Vector3(0, -0.075f + yOffest * 10, 0.3f);

        RolepathRight[0] = new Vector3(0.348f, -0.075f, 0);
        RolepathRight[1] = new Vector3(0.348f - xOffest, -0.075f + yOffest, 0 - zOffest);
        RolepathRight[2] = new Vector3(0.348f - xOffest * 2, -0.075f + yOffest * 2, 0 - zOffest * 2);
        RolepathRight[3] = new Vector3(0.348f - xOffest * 3, -0.075f + yOffest * 3, 0 - zOffest);
        RolepathRight[4] = new Vector3(-0.348f, -0.075f + yOffest * 4, 0);
        RolepathRight[5] = new Vector3(0.348f - xOffest * 3, -0.075f + yOffest * 5, 0 + zOffest);
        RolepathRight[6] = new Vector3(0.348f - xOffest * 2, -0.075f + yOffest * 6, 0 + zOffest * 2);
        RolepathRight[7] = new Vector3(0.348f - xOffest, -0.075f + yOffest * 7, 0 + zOffest);
        RolepathRight[8] = new Vector3(0.348f, -0.075f + yOffest * 8, 0);
        RolepathRight[9] = new Vector3(0.348f - xOffest, -0.075f + yOffest * 9, 0 - zOffest);
        RolepathRight[10] = new Vector3(0, -0.075f + yOffest * 10, -0.3f);

        GuangqiuPathLeft[0] = new Vector3(-0.348f, -0.075f, 0);
        GuangqiuPathLeft[1] = new Vector3(-0.348f, -0.055f, 0);

        GuangqiuPathRight[0] = new Vector3(0.348f, -0.075f, 0);
        GuangqiuPathRight[1] = new Vector3(0.348f, -0.055f, 0);
        float time = 3f;
        float scaletime = 2.5f;


        Vector3 v = new Vector3(0f, 0f, 0f);
        // Two copies of the same trail effect, one per fit role; they are created without
        // destroying any earlier copies held in these slots.
        FitGuangQius[0] = Instantiate(AssetLoader.Instance.LoadAsset("bbt_UI_bs_hetituowei", "Prefabs/Effects/")) as GameObject;
        FitGuangQius[1] = Instantiate(AssetLoader.Instance.LoadAsset("bbt_UI_bs_hetituowei", "Prefabs/Effects/")) as GameObject;

        // ScaleBy multiplies scale by the given vector, so a zero vector shrinks both fit roles to
        // nothing over 2.5 seconds. Both FitRoles slots must be filled.
        iTween.ScaleBy(FitRoles[0], v, scaletime);
        iTween.ScaleBy(FitRoles[1], v, scaletime);

        Hashtable ht = new Hashtable();
        // The first path point is replaced with the role's current world position, so each trail
        // starts from its role instead of the fixed coordinates above.
        RolepathLeft[0] = FitRoles[0].transform.position;
        ht.Add("path", RolepathLeft);
        ht.Add("time", time);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("movetopath", true);
        // OnMoveEnd on this object runs once for each finished path, so it is called twice, about
        // 3 seconds after the call.
        ht.Add("oncomplete", "OnMoveEnd");
        ht.Add("oncompletetarget", gameObject);
        iTween.MoveTo(FitGuangQius[0], ht);

        ht = new Hashtable();
        RolepathRight[0] = FitRoles[1].transform.position;
        ht.Add("path", RolepathRight);
        ht.Add("time", time);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("movetopath", true);
        ht.Add("oncomplete", "OnMoveEnd");
        ht.Add("oncompletetarget", gameObject);
        iTween.MoveTo(FitGuangQius[1], ht);
    }

    //拼接完成时动画
    void OnMoveEnd()
    {
        // Each call spawns the merge effect half a unit below the first trail's current position
        // and destroys it after 5.7 seconds.
        Vector3 position = new Vector3(FitGuangQius[0].transform.position.x, FitGuangQius[0].transform.position.y - 0.5f, FitGuangQius[0].transform.position.z);
        EffectAssetManager.CreateEffect("BBT_heti_all", position, delegate(GameObject o) { Destroy(o, 5.7f); });


    }

    void OnMoveEndScale()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }

    }

    //加载宠物
    public void PetShow(int petID, int positionID)
    {
        Debuger.Log("实例化宠物");

        // Pet IDs outside 1 to 16 are ignored; positionID must be 1 to 4 to index the four
        // FollowPets slots.
        if (petID >= 1 && petID <= 16)
        {
            if (FollowPets != null && FollowPets[positionID - 1] != null)
            {
                Destroy(FollowPets[positionID - 1]);
            }
            FollowPets[positionID - 1] = PetAssetManager.CreatPet(PetAssetManager.Instance.GetPetModel(petID),16);
            Vector3 Pos;
            switch (positionID)
            {
                case 1:
                    Pos = new Vector3(-0.248f, 0.575f, 0f);
                    break;
                case 2:
                    Pos = new Vector3(0.248f, 0.575f, 0f);
                    break;
                case 3:
                    Pos = new Vector3(-0.448f, 0.275f, 0f);
                    break;
                case 4:
                    Pos = new Vector3(0.448f, 0.275f, 0f);
                    break;
                default:
                    Pos = new Vector3(-0.248f, 0.575f, 0f);
                    break;
            }
            Pos = new Vector3(0.248f, 0.575f, 0f);
            FollowPets[positionID - 1].transform.localPosition = Pos;

            if (FollowPets[positionID - 1].GetComponent<UI_Menu_Preview>() == null)
            {
                FollowPets[positionID - 1].AddComponent<UI_Menu_Preview>();
            }
        }
    }

    //加载坐骑
    public void MountShow(int mountID, int ui)
    {
        if (Mount != null)
        {
            Destroy(Mount);
        }
        Mount = MountAssetManager.CreateMount(MountAssetManager.Instance.GetMountModel(mountID),16);
        // ui 0 and 1 select two preview layouts; any other value keeps the mount's scale and
        // position from creation.
        if (ui == 0)
        {
            Mount.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            Mount.transform.localPosition = new Vector3(1f, 0.15f, 0.85f);
        }
        else if (ui == 1)
        {
            Mount.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            Mount.transform.localPosition = new Vector3(0, 0.2f, 0);
        }

        if (Mount.GetComponent<Animation>() == null)
        {
            Mount.AddComponent<Animation>();
        }
        // A newly added Animation has no "run" clip, so the lookup returns null and the mount
        // stays still.
        Animation mountAnimation = Mount.GetComponent<Animation>();
        //播放坐骑动画
        if (mountAnimation["run"] != null)
        {
            mountAnimation.Play("run");
            mountAnimation["run"].wrapMode = WrapMode.Loop;
            mountAnimation["run"].speed = 0.5f;
        }

        if (!Mount.GetComponent<UI_Menu_Preview>())
        {
            Mount.AddComponent<UI_Menu_Preview>();
        }
    }
    //删除主角
    public void DesCurrentRole()
    {
        if (Role != null)
        {
            Destroy(Role);
        }
    }

    public void DesCurrentRoleFitObject()
    {
        if (RoleFitObject != null)
        {
            Destroy(RoleFitObject);
        }

    }

    //删除拼接出来的主角
    public void DesCurrentFit()
    {
        if (FitRoles != null)
        {
            try
            {
                // Destroyed slots are not cleared, but Unity compares destroyed objects as null
                // once destruction has happened, so later null checks in RoleFit treat them as
                // empty.
                for (int j = 0; j < FitRoles.Length; j++)
                {
                    Destroy(FitRoles[j]);
                }
            }
            catch
            {
                throw;
            }
        }
    }

    //删除宠物
    public void DesCurrentPet()
    {
        if (FollowPets != null)
        {
            try
            {
                for (int j = 0; j < FollowPets.Length; j++)
                {
                    Destroy(FollowPets[j]);
                }
            }
            catch
            {
                throw;
            }
        }
    }
    //删除宠物
    public void DesCurrentPet(int positionID)
    {
        if (FollowPets != null && FollowPets[positionID - 1] != null)
        {
            Destroy(FollowPets[positionID - 1]);
        }
    }
    public void ShowCurrentPet(bool isShow)
    {
        if (CurrentShowPet != null)
        {
            // Shows or hides only the pet last chosen by SetPetToCenter.
            CurrentShowPet.active = isShow;
        }
    }

    //删除坐骑
    public void DesCurrentMount()
    {
        if (Mount != null)
        {
            Destroy(Mount);
        }
    }
    //把选中宠物位移到中心点
    public void SetPetToCenter(int positionID)
    {
        if (FollowPets[positionID - 1] != null)
        {
            FollowPets[positionID - 1].transform.localPosition = new Vector3(0f, 0.3f, 0f);
            // Recorded so that ShowCurrentPet can later hide or show this pet.
            CurrentShowPet = FollowPets[positionID - 1];
        }
    }
    //把选中宠物位移到主界面原有位置
    public void SetPetToMainUIPos(int positionID)
    {
        Vector3 Pos;
        switch (positionID)
        {
            case 1:
                Pos = new Vector3(-0.248f, 0.575f, 0f);
                break;
            case 2:
                Pos = new Vector3(0.248f, 0.575f, 0f);
                break;
            case 3:
                Pos = new Vector3(-0.448f, 0.275f, 0f);
                break;
            case 4:
                Pos = new Vector3(0.448f, 0.275f, 0f);
                break;
            default:
                Pos = new Vector3(-0.248f, 0.575f, 0f);
                break;
        }
        Pos = new Vector3(0.248f, 0.575f, 0f);
        // No null check here, so the slot for positionID must already hold a pet.
        FollowPets[positionID - 1].transform.localPosition = Pos;
    }

    /// <summary>
    /// Slot arrays indexed by positionID - 1: four pet slots, two fit-role slots and one trail
    /// effect per fit role.
    /// </summary>
    public GameObject[] FollowPets = new GameObject[4];
    public GameObject[] FitRoles = new GameObject[2];
    public GameObject[] FitGuangQius = new GameObject[2];

}
