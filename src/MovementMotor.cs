/*
 * Plain data holder of direction vectors; the move controller writes movement and facing ones.
 */
using UnityEngine;

public class MovementMotor : MonoBehaviour
{
	[HideInInspector]
	public Vector3 movementDirection;
	[HideInInspector]
	public Vector3 movementTarget;
	[HideInInspector]
	public Vector3 facingDirection;
    [HideInInspector]
    public Vector3 turretDirection;
}
