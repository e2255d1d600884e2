/*
 * Holds a rectangle as min and max corners, both starting at zero.
 */
using UnityEngine;

class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
