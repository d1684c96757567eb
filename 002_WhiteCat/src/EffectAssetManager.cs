/*
 * A singleton cache of effect prefabs whose CreateEffect overloads load an effect and instantiate
 * it at a position, under a parent, or at a named mount point on a player. The first two overloads
 * return an empty GameObject instead when QALevel is 0 outside endless mode. Two coin effects are
 * capped by coinEffectPool: CreateEffect at a position takes a slot, and DestroyEffect gives it
 * back once the delayed destroy happens. PreLoadAsset requests every effect in the Resources
 * folder and seeds the coin counts, so it has to run before those counters are used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectAssetManager : AssetBufferBase
{
    public static EffectAssetManager Instance { get; private set; }

    public EffectAssetManager()
    {
    }

    static EffectAssetManager()
    {
        Instance = new EffectAssetManager();
    }

    protected override void LoadAsset(string name, System.Action<UnityEngine.Object> callback, bool isUrgent, bool insertTop)
    {
        AssetLoader.Instance.LoadAssetAsy(name, AssetLoader.EffectPath, (o) =>
        {
            if (callback != null) callback(o);
        });
    }

    public static void DestroyEffect(GameObject obj, float t = 0)
    {
        if (obj == null) return;

        // Instantiated copies carry a "(Clone)" suffix, which is stripped so the name matches a
        // pool key.
        string modelName = obj.name.Replace("(Clone)", string.Empty);

        //为金币特效优化
        if (modelName.Equals(coinEffectName1) || modelName.Equals(coinEffectName2))
        {
            // The slot is returned after the same delay t as the Destroy, so the count goes up
            // only once the effect is gone.
            CustomerUpdateMono.Instance.SetTimer(t, () =>
            {
                EffectAssetManager.Instance.coinEffectPool[modelName]++;
            });
        }

        GameObject.Destroy(obj, t);
    }

    const string coinEffectName1 = "paoku_eat_jinbi_effect_01_all";
    const string coinEffectName2 = "Effect_chijinbi_piao";
    /// <summary>
    /// The remaining number of allowed live copies per coin effect. The keys exist only after
    /// PreLoadAsset, so before then indexing it throws.
    /// </summary>
    public Dictionary<string, int> coinEffectPool = new Dictionary<string, int>();
    public static void CreateEffect(string name, Vector3 pos, System.Action<GameObject> callback = null)
    {
        // Low quality outside endless mode skips loading; the callback still gets an empty
        // GameObject, so callers always receive an object.
        if (RuntimeGlobalValue.QALevel == 0 && GameFlow.Instance.CurrentState != (long)GameState.EndlessMode)
        {
            if (callback != null) callback(new GameObject("Empty_Effect"));
            return;
        }

        //为金币特效优化
        if (name.Equals(coinEffectName1) || name.Equals(coinEffectName2))
        {
            // With no slot left the call returns without running the callback. For example, with 6
            // slots a seventh quick call is skipped until a DestroyEffect timer adds one back.
            if (Instance.coinEffectPool[name] <= 0)
            {
                return;
            }
            else
            {
                Instance.coinEffectPool[name]--;
            }
        }
        Instance.GetAsset(name, (o) =>
        {
            GameObject obj = GameObject.Instantiate(o, pos, Quaternion.identity) as GameObject;
            if (callback != null) callback(obj);
        });
    }

    public static void CreateEffect(string name, Transform parent, System.Action<GameObject> callback = null)
    {
        if (RuntimeGlobalValue.QALevel == 0 && GameFlow.Instance.CurrentState != (long)GameState.EndlessMode)
        {
            if (callback != null) callback(new GameObject("Empty_Effect"));
            return;
        }

        // This overload does not use coinEffectPool.
        Instance.GetAsset(name, (o) =>
        {
            GameObject obj = GameObject.Instantiate(o) as GameObject;
            obj.transform.parent = parent;

            // The copy keeps the prefab's own local offset under the new parent, instead of
            // sitting at zero.
            obj.transform.localPosition = (o as GameObject).transform.localPosition;
            obj.transform.localRotation = Quaternion.identity;

            // The shield effect is enlarged to 1.5 and raised by 0.2 along local y.
            if (name == "effect_hudun_all")
            {
                obj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                Vector3 vec = obj.transform.localPosition;
                obj.transform.localPosition = new Vector3(vec.x, vec.y + 0.2f, vec.z);
            }

            if (callback != null) callback(obj);
        });
    }

    //挂载点信息
    public enum PlayerMountPoint
    {
        /// <summary>
        /// The enum names are used as child transform names through ToString.
        /// </summary>
        mp_back
    }

    public static void CreateEffect(string name, EffectAssetManager.PlayerMountPoint pmp, Transform player, System.Action<GameObject> callback = null)
    {
        Instance.GetAsset(name, (o) =>
        {
            GameObject obj = GameObject.Instantiate(o) as GameObject;
            // Falls back to the player transform when no child with the mount point's name is
            // returned; the copy sits at zero offset either way.
            Transform bkTrans = player.FindChildByName(pmp.ToString());
            if (bkTrans != null)
            {
                obj.transform.parent = bkTrans;
            }
            else
            {
                obj.transform.parent = player;
            }
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;

            if (callback != null) callback(obj);
        });
    }

    public IEnumerator PreLoadAsset()
    {
        // All effect prefabs are loaded synchronously here only to get their names; each one is
        // then queued through GetAsset.
        GameObject[] prefabs = Resources.LoadAll<GameObject>(AssetLoader.EffectPath);
        foreach (GameObject item in prefabs)
        {
            GetAsset(item.name);
        }

        coinEffectPool.Clear();
        // Resets the coin caps to 6 and 4 live copies.
        coinEffectPool[coinEffectName1] = 6;
        coinEffectPool[coinEffectName2] = 4;

        yield return new WaitForSeconds(0.02f * prefabs.Length);
    }
}
