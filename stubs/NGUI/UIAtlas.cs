/*
 * Stand-in for NGUI's UIAtlas: the set of sprite names one atlas holds (its view lists them).
 */
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
    public string name;
}

public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();

    /// <summary>
    /// The sprite of that name, or null when the atlas has none.
    /// </summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name) || spriteNames == null || !spriteNames.Contains(name)) return null;
        UISpriteData data = new UISpriteData();
        data.name = name;
        return data;
    }
}
