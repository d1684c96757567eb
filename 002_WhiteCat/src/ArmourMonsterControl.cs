/*
 * Put on an armoured monster item (DrumHenshin) when it is made; the player meets it through the
 * item's trigger like any trap.
 */
using UnityEngine;

public class ArmourMonsterControl : MonoBehaviour
{
}
