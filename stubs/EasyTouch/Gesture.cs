/*
 * Stand-in for EasyTouch's Gesture: what a touch event tells its handlers (finger, position, swipe).
 */
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public Vector2 position;
    public EasyTouch.SwipeType swipe;

    /// <summary>
    /// The world point under the touch at that distance from the EasyTouch camera.
    /// </summary>
    public Vector3 GetTouchToWordlPoint(float z)
    {
        Vector3 point = new Vector3(position.x, position.y, z);
        Camera cam = EasyTouch.GetCamera();
        return cam != null ? cam.ScreenToWorldPoint(point) : point;
    }
}
