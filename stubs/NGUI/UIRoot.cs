/*
 * Stand-in for NGUI's UIRoot: marks the top of the UI tree; its scale turns UI units into screen
 * units. The shown screens are its children (see UICamera.Look).
 */
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
