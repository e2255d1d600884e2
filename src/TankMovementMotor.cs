using UnityEngine;

/// <summary>
/// Moves the player's tank as the move controller asks, at the tank's walking speed, slowed while
/// the ice holds StopMove under 1.
/// </summary>
public class TankMovementMotor : MovementMotor {
	public float turningSpeed = 10;

	void FixedUpdate () {
		// The ice sets StopMove to 0; it thaws back to 1 over two seconds.
		if(UIManager.StopMove < 1)
			UIManager.StopMove = Mathf.Min(1, UIManager.StopMove + Time.deltaTime * 0.5f);

		PlayerAttribute att = PlayerManager.playerAttribute[PlayerManager.currentTank];
		float speed = UIManager.speedProp > 0 ? att.walkingSpeed[10] : att.walkingSpeed[att.moveSpeedLevel];
		transform.position += movementDirection * speed * UIManager.StopMove * Time.deltaTime;
		if(facingDirection != Vector3.zero)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(facingDirection), Time.deltaTime * turningSpeed);
	}
}
