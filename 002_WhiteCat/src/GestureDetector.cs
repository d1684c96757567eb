/*
 * Draws a trail under a swipe. The first finger spawns a trail prefab, which follows the swipe at
 * a fixed camera distance and is destroyed when the swipe ends.
 */
using UnityEngine;

public class GestureDetector : MonoBehaviour
{
    public GameObject trail;

    void OnEnable()
    {
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    void On_SwipeStart(Gesture gesture)
    {
        // Destroy leaves the field set, but Unity compares a destroyed object equal to null, so
        // later swipes can spawn a new trail.
        if (gesture.fingerIndex == 0 && trail == null)
        {
            Vector3 gestureWorldPoint = gesture.GetTouchToWordlPoint(5); //相机到点的距离   
            trail = Instantiate(Resources.Load("Trail"), gestureWorldPoint, Quaternion.identity) as GameObject;
        }
    }

    void On_Swipe(Gesture gesture)
    {
        if (trail != null)
        {
            Vector3 gestureWorldPoint = gesture.GetTouchToWordlPoint(5); //相机到点的距离 
            trail.transform.position = gestureWorldPoint;
        }
    }

    void On_SwipeEnd(Gesture gesture)
    {
        if (trail != null)
        {
            Destroy(trail);
        }
    }
}
