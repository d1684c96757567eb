/*
 * Unity layer numbers as constants, usable with GameObject.layer or shifted into masks, such as 1
 * << 13 for the pet layer, plus one tag string.
 */
using UnityEngine;

public class GlobalEnumDefine : MonoBehaviour
{
	public const int LayerIdForDefault = 0;
	public const int LayerIdForIgnoreRaycast = 2;
	public const int LayerIdForWater = 4;
	public const int LayerIdFor2DUI = 5;
	public const int LayerIdFor2DUIWithTouch = 8;
	public const int LayerIdForLocalPlayer = 9;
	public const int LayerIdForScenceInteract = 10;
	public const int LayerIdForNoLighting = 11;
	public const int LayerIdForLighting = 12;
	public const int LayerIdForPet = 13;
	public const int LayerIdForMonster = 14;

	public static string MyTag = "MyTag";
}
