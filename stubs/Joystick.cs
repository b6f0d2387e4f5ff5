// Stand-in for the Joystick Pack asset: the host sets Horizontal as the touch device would.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float Horizontal { get; set; }
}

public class VariableJoystick : Joystick { }
