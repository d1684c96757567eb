/*
 * Layers of the scene objects, by name.
 */
public enum GameLayer
{
    Pond = GlobalEnumDefine.LayerIdForWater,
    Interact_Item = GlobalEnumDefine.LayerIdForScenceInteract
}
