/*
 * Loads and builds player character objects. A static constructor creates the single Instance,
 * whose LoadAsset override feeds AssetBufferBase with asynchronous loads from "Prefabs/Players/".
 * CreatRole makes a display model whose prefab name follows the saved outfit. CreatePlayer builds
 * the in-game character by instantiating a shared base node and attaching the outfit model to it.
 */
using UnityEngine;
using System;

public class PlayerAssetManager : AssetBufferBase
{
    static PlayerAssetManager()
    {
        Instance = new PlayerAssetManager();
    }

    public static PlayerAssetManager Instance { get; private set; }

    /// <summary>
    /// 异步加载角色资源
    /// </summary>
    protected override void LoadAsset(string name, Action<UnityEngine.Object> callback, bool isUrgent, bool insertTop)
    {
        AssetLoader.Instance.LoadAssetAsy(name, "Prefabs/Players/", delegate(UnityEngine.Object o)
        {
            // The callback may be null, so it is checked before the loaded object is forwarded.
            if (callback != null)
                callback(o);
        });
    }

    /// <summary>
    /// 创建界面用的角色模型(根据当前换装)
    /// </summary>
    public static GameObject CreatRole(string name, int layer)
    {
        GameObject obj = null;
        try
        {
            // Outfits 1 and 2 replace the passed name with their "UI_" prefab; any other value
            // keeps the caller's name.
            if (SaveDataManager.RoleClothers == 1)
                name = "UI_role_01_grace_huanzhuang";
            else if (SaveDataManager.RoleClothers == 2)
                name = "UI_role_02_joe_huanzhuang";

            obj = GameObject.Instantiate(AssetLoader.Instance.LoadAsset(name, "Prefabs/Players/")) as GameObject;
        }
        catch (Exception)
        {
            // The fallback switches to the non-UI prefab of the same outfit; for other outfit
            // values the same name is tried again.
            if (SaveDataManager.RoleClothers == 1)
                name = "role_01_grace_huanzhuang";
            else if (SaveDataManager.RoleClothers == 2)
                name = "role_02_joe_huanzhuang";

            obj = GameObject.Instantiate(AssetLoader.Instance.LoadAsset(name, "Prefabs/Players/")) as GameObject;
        }

        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.eulerAngles = new Vector3(0, 180f, 0);
        obj.tag = "Player";

        UIManager.SetLayerRecursively(obj, layer);

        return obj;
    }

    /// <summary>
    /// 创建游戏中的角色
    /// </summary>
    public static GameObject CreatePlayer(string name, int layer)
    {
        if (RuntimeGlobalValue.CharacterBaseNodeObj == null)
        {
            // The node is cached in RuntimeGlobalValue, so the choice between the base and robot
            // node is made once, by the role id current at the first call; an id below 100 picks
            // the base node.
            if (SaveDataManager.CurrentRoleID < 100)
                RuntimeGlobalValue.CharacterBaseNodeObj = AssetLoader.Instance.LoadAsset("CharacterBaseNode", "Prefabs/") as GameObject;
            else
                RuntimeGlobalValue.CharacterBaseNodeObj = AssetLoader.Instance.LoadAsset("CharacterRobotNode", "Prefabs/") as GameObject;
        }

        GameObject player = GameObject.Instantiate(RuntimeGlobalValue.CharacterBaseNodeObj) as GameObject;
        // The object takes the caller's name before name is reused below for the outfit prefab.
        player.name = name;

        if (SaveDataManager.RoleClothers == 1)
            name = "role_01_grace_huanzhuang";
        else if (SaveDataManager.RoleClothers == 2)
            name = "role_02_joe_huanzhuang";

        GameObject model = AssetLoader.Instance.LoadAsset(name, "Prefabs/Players/") as GameObject;

        AssetLoader.AttachObject(model, player, true);
        UIManager.SetLayerRecursively(player, layer);

        return player;
    }
}
