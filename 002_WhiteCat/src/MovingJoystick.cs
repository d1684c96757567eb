/*
 * Joystick state holder that can turn its axis into an angle.
 */
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
    public Vector2 joystickValue;
    public EasyJoystick joystick;

    public float Axis2Angle(bool inDegree = true)
    {
        // Atan2(x, y) measures from up toward right: (1,0) gives 90 degrees and (0,1) gives 0.
        var ang = Mathf.Atan2(joystickAxis.x, joystickAxis.y);
        if (inDegree)
            return ang * Mathf.Rad2Deg;
        return ang;
    }
}
