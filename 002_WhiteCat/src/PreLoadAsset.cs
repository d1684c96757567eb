/*
 * Holds inspector-assigned lists of prefabs, shaders, textures and models so that a scene object
 * keeps references to them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 预加载所有Answer和Gameplay中要使用的Prefab
/// </summary>
public class PreLoadAsset:MonoBehaviour
{
    public List<GameObject> prefabs = new List<GameObject>();
    public List<Shader> shaders = new List<Shader>();
    public List<Texture> textures = new List<Texture>();
    public List<GameObject> models = new List<GameObject>();
}
