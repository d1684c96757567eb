/*
 * Put on a spike-ball item (DestroyMonster) when it is made; the player meets it through the
 * item's trigger like any trap.
 */
using UnityEngine;

public class AcanthosphereControl : MonoBehaviour
{
}
