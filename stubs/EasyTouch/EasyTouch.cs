/*
 * Stand-in for the EasyTouch touch plug-in: it hands touches and gestures to the game through static
 * events. Without a screen, Tap and Swipe are how the start program and the tests touch: a tap
 * presses the input device's mouse/touch and raises On_TouchDown, a swipe raises On_SwipeStart,
 * On_Swipe and On_SwipeEnd. Nothing is raised while EasyTouch is disabled (SetEnabled(false)).
 */
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public enum GestureType
    {
        Tap,
        Drag,
        Swipe,
        None,
    }

    public enum SwipeType
    {
        None,
        Left,
        Right,
        Up,
        Down,
        Other,
    }

    public delegate void TouchDownHandler(Gesture gesture);
    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    public static event TouchDownHandler On_TouchDown;
    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;

    static bool mEnabled = true;
    static Camera mCamera;

    /// <summary>
    /// Length in pixels of a swipe made by Swipe.
    /// </summary>
    const float SwipeLength = 200f;

    public static void SetEnabled(bool enable)
    {
        mEnabled = enable;
    }

    public static void SetCamera(Camera cam)
    {
        mCamera = cam;
    }

    /// <summary>
    /// The camera set by SetCamera, or the main camera.
    /// </summary>
    public static Camera GetCamera()
    {
        return mCamera != null ? mCamera : Camera.main;
    }

    /// <summary>
    /// A touch at that screen position: the input device's button/touch is down during the next
    /// frame, and On_TouchDown is raised.
    /// </summary>
    public static void Tap(Vector2 position)
    {
        Input.PressMouse(new Vector3(position.x, position.y, 0f));
        if (!mEnabled) return;

        Gesture gesture = new Gesture();
        gesture.fingerIndex = 0;
        gesture.position = position;
        gesture.swipe = SwipeType.None;

        if (On_TouchDown != null) On_TouchDown(gesture);
    }

    /// <summary>
    /// A swipe of one finger across the screen centre in that direction.
    /// </summary>
    public static void Swipe(SwipeType type)
    {
        if (!mEnabled) return;

        Vector2 direction = Vector2.zero;
        switch (type)
        {
            case SwipeType.Left: direction = new Vector2(-1f, 0f); break;
            case SwipeType.Right: direction = new Vector2(1f, 0f); break;
            case SwipeType.Up: direction = new Vector2(0f, 1f); break;
            case SwipeType.Down: direction = new Vector2(0f, -1f); break;
        }

        Vector2 centre = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        Vector2 start = centre - direction * (SwipeLength * 0.5f);
        Vector2 end = centre + direction * (SwipeLength * 0.5f);

        Gesture gesture = new Gesture();
        gesture.fingerIndex = 0;
        gesture.position = start;
        gesture.swipe = type;
        if (On_SwipeStart != null) On_SwipeStart(gesture);

        gesture.position = centre;
        if (On_Swipe != null) On_Swipe(gesture);

        gesture.position = end;
        if (On_SwipeEnd != null) On_SwipeEnd(gesture);
    }
}
