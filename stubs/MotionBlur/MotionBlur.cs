/*
 * Stand-in for Unity's standard-asset MotionBlur image effect: a camera component that the game
 * turns on and off; nothing is rendered.
 */
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
