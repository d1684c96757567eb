/*
 * Stand-in for EasyTouch's EasyJoystick: an on-screen joystick; the game only keeps a reference.
 */
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
}
