// Stand-in for the standard assets' touch Joystick: the host sets position as touch input.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;
}
