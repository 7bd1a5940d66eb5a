// Stand-in for the on-screen joystick asset: the move it sends, with the axis it was pushed to.
using UnityEngine;

public class MovingJoystick
{
    public Vector2 joystickAxis;
}
