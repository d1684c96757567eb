/*
 * Wraps a SceneData value in a ScriptableObject asset.
 */
using GameCommon;
using WhiteCat;
using UnityEngine;

public class DataOwner_SceneData : ScriptableObject
{
    public SceneData data;
}
