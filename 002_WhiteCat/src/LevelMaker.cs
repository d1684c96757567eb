/*
 * Holds the editor's single shared state: the current scene root, the placed LevelItem objects,
 * the interact configs and the scene list. Awake registers the instance in InstanceObj and keeps
 * it across scene loads, and LevelItem reads configs and the download helper through it. After a
 * scene loads, OnSceneLoaded has to run first to find the new SceneRoot and clear the item list.
 * InnerList then turns items into records, or builds new items from records.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

public class LevelMaker : MonoBehaviour
{
    public DownloadHelper downloadHelper;

    public SceneRoot _root;

    /// <summary>
    /// 单例，用于与编辑器交互
    /// </summary>
    public static LevelMaker InstanceObj = null;

    public int lastScene = -1;
    public int currentScene = -1;
    public int currentId = -1;

    public List<LevelItem> _scenceInteractList = new List<LevelItem>();
    public List<InteractConfig> _Configs = new List<InteractConfig>();
    public List<SceneData> _Scenes = new List<SceneData>();

    private List<string> _sceneNames = new List<string>();

    /// <summary>
    /// Clears and refills the same list instance on each read, skipping scenes of type Errer, so a
    /// caller holding an earlier result sees it change.
    /// </summary>
    public List<string> sceneNames
    {
        get
        {
            _sceneNames.Clear();
            _Scenes.ForEach(s =>
            {
                if (s.type != SceneData.SceneType.Errer)
                {
                    _sceneNames.Add(s.name);
                }
            });

            return _sceneNames;
        }
    }

    public List<InteractItem> InnerList
    {
        get
        {
            List<InteractItem> rtnList = new List<InteractItem>();
            _scenceInteractList.ForEach(o => rtnList.Add(o.InnerData));
            return rtnList;
        }
        // Appends new items without clearing existing ones, and does nothing when there is no
        // root.
        set
        {
            if (_root != null)
            {
                value.ForEach(o => AddInteract().InnerData = o);
            }
        }
    }

    void Awake()
    {
        LevelMaker.InstanceObj = this;
        GameObject.DontDestroyOnLoad(this);
    }

    public LevelItem AddInteract()
    {
        if (_root == null)
        {
            Debuger.LogError("Not find interact root!");
            return null;
        }

        // A new item sits at the root's origin with identity rotation and unit scale until its
        // InnerData is assigned.
        GameObject go = new GameObject("[New]");
        go.transform.parent = _root.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        LevelItem item = go.AddComponent<LevelItem>();

        _scenceInteractList.Add(item);

        return item;
    }

    /// <summary>
    /// 加载物件时使用
    /// </summary>
    /// <param name="sii"></param>
    public void AddInteract(LevelItem sii)
    {
        // Registers an item already in the scene only once; its first child, if any, is taken as
        // its loaded model.
        if (_scenceInteractList.Contains(sii) == false)
        {
            _scenceInteractList.Add(sii);
            if (sii.transform.childCount > 0)
            {
                sii.child = sii.transform.GetChild(0).gameObject;
            }
        }
    }

    public void RemoveInteract(int idx)
    {
        if (idx < _scenceInteractList.Count)
        {
            RemoveInteract(_scenceInteractList[idx]);
        }
    }

    public void RemoveInteract(LevelItem item)
    {
        if (_scenceInteractList.Remove(item))
        {
            GameObject.Destroy(item.gameObject);
        }
    }

    public void ClearNull()
    {
        _scenceInteractList.RemoveAll(o => o == null);
    }

    public void OnSceneLoaded()
    {
        _root = FindObjectOfType<SceneRoot>();
        _scenceInteractList.Clear();
    }

}
