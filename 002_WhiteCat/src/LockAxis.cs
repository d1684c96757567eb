/*
 * Selects one axis; x, y and z take values 0, 1 and 2.
 */
using UnityEngine;

public enum LockAxis
{
	x,
	y,
	z
}
