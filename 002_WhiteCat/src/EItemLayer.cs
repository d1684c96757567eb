/*
 * Layers the items' raycasts look for.
 */
namespace GameCommon
{
    /// <summary>
    /// INTERACT_ITEM and COLLECT_ITEM share one layer id, so comparing the values cannot tell the
    /// two apart.
    /// </summary>
    public enum EItemLayer
    {
        PLAYER = GlobalEnumDefine.LayerIdForLocalPlayer,
        INTERACT_ITEM = GlobalEnumDefine.LayerIdForScenceInteract,
        COLLECT_ITEM = GlobalEnumDefine.LayerIdForScenceInteract,
        ENEMY = GlobalEnumDefine.LayerIdForMonster
    }
}
