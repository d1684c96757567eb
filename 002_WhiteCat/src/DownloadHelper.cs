using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownloadHelper : MonoBehaviour
{
    public class LoadData
    {
        public string name;
        public System.Action<GameObject> callback;
    }

    [HideInInspector]
    public bool isLoading;
    WWW www;

    [HideInInspector]
    public string url = string.Empty;

    //远程资源根地址，编辑器里设置（默认本机）
    public string urlRoot = "http://localhost:6061/";
    [HideInInspector]
    public string extName = ".assetbundle";
    public bool localLoad = true;
    private Queue<LoadData> downloadCache = new Queue<LoadData>();

    private IEnumerator OnLoadScene(string name, System.Action callback)
    {
        isLoading = true;
        if (!localLoad)
        {
            url = urlRoot + "/Scene/" + name + extName;
            www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError(www.error);
                isLoading = false;
                if (callback != null)
                {
                    callback();
                }
                yield break;
            }
            else
            {
                // The bundle stays loaded until LoadLevelAsync finishes so the scene can be found
                // in it; Unload(false) then frees the bundle without destroying the loaded
                // objects.
                yield return www.assetBundle;
                yield return Application.LoadLevelAsync(name);
                www.assetBundle.Unload(false);
            }
        }
        else
        {
            yield return Application.LoadLevelAsync(name);
            // A SceneRoot in the newly loaded scene may name a background scene, which is loaded
            // additively on top.
            if (GetBackground() != string.Empty)
            {
                yield return Application.LoadLevelAdditiveAsync(GetBackground());
            }
        }

        isLoading = false;
        if (callback != null)
        {
            callback();
        }
    }

    string GetBackground()
    {
        var root = FindObjectOfType<SceneRoot>();
        return root != null ? root.Background : string.Empty;
    }

    private IEnumerator OnLoadItem(string name, System.Action<GameObject> callback)
    {
        isLoading = true;
        if (!localLoad)
        {
            url = urlRoot + "/Items/" + name + extName;
            if (www != null)
            {
                www.Dispose();
            }
            www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError(www.error);
                if (callback != null)
                {
                    callback(null);
                }
            }
            else
            {
                yield return www.assetBundle;
                var prefab = www.assetBundle.mainAsset as GameObject;
                if (callback != null)
                {
                    callback(prefab);
                }
                www.assetBundle.Unload(false);
            }
        }
        else
        {
            // A missing prefab reaches the callback as null, and the catch also passes null for
            // any exception raised in this block.
            try
            {
                var prefab = Resources.Load<GameObject>("Prefabs/Items/" + name);
                if (callback != null)
                {
                    callback(prefab);
                }
            }
            catch
            {
                if (callback != null)
                {
                    callback(null);
                }
            }
        }

        // Chains to the next queued request inside this coroutine, so isLoading stays true until
        // the queue is empty.
        if (downloadCache.Count > 0)
        {
            var data = downloadCache.Dequeue();
            yield return StartCoroutine(OnLoadItem(data.name, data.callback));
        }

        isLoading = false;
    }

    public void LoadScene(string name, System.Action callback = null)
    {
        if (!string.IsNullOrEmpty(name))
        {
            if (www != null)
            {
                if (www.isDone && string.IsNullOrEmpty(www.error) && www.assetBundle != null)
                {
                    www.assetBundle.Unload(false);
                }
                www.Dispose();
            }
            // Stopping all coroutines abandons any running item load, and the cleared queued
            // callbacks are never called.
            StopAllCoroutines();
            downloadCache.Clear();
            StartCoroutine(OnLoadScene(name, callback));
        }
    }

    public void LoadItem(string name, System.Action<GameObject> callback = null)
    {
        if (!string.IsNullOrEmpty(name))
        {
            if (!isLoading)
            {
                StartCoroutine(OnLoadItem(name, callback));
            }
            else
            {
                downloadCache.Enqueue(new LoadData() { name = name, callback = callback });
            }
        }
    }
}
