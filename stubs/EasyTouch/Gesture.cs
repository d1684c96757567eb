/*
 * Stand-in for EasyTouch's Gesture: what a touch event tells its handlers (finger, positions, swipe).
 */
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    public int touchCount;
    public Vector2 startPosition;
    public Vector2 position;
    public EasyTouch.SwipeType swipe;
    public Vector2 swipeVector;
    public float swipeLength;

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
