/*
 * Turns left-joystick input into camera-relative movement for the MovementMotor and makes the main
 * camera follow the character. Awake creates the joystick and its background from prefabs,
 * registers them in UIManager.Joystick, then calls Start. Start sizes them relative to the screen
 * and builds a ground-plane basis from the camera yaw. Each FixedUpdate writes movementDirection
 * and facingDirection, pins the character's height, and smooth-damps the camera toward a clamped
 * position plus an offset and a look-ahead. The static helpers project a screen point onto a
 * plane, and the cursor method places, turns and scales a cursor object.
 */
using UnityEngine;

public class TankMoveController : MonoBehaviour {
	/// <summary>
	/// Smooth time passed to SmoothDamp; smaller values make the camera catch up faster.
	/// </summary>
	public float cameraSmoothing = 0.01f;
	/// <summary>
	/// Look-ahead factor: the camera leads the character by the raw stick vector times this value.
	/// </summary>
	public float cameraPreview = 2f;
	
	public MovementMotor motor;
	public Transform character;
	public GameObject cursorPrefab;
	public GameObject joystickPrefabl;
	public GameObject joystickbgPrefabl;
	public float cursorPlaneHeight;
	
	public float cursorFacingCamera;
	public float cursorSmallerWithDistance;
	public float cursorSmallerWhenClose = 1.0f;
	
	private Camera mainCamera;
	public Transform cursorObject;
	private Joystick joystickLeft;
	private Transform mainCameraTransform;
	public Vector3 initOffsetToPlayer;
	/// <summary>
	/// SmoothDamp's velocity state, carried between physics steps.
	/// </summary>
	private Vector3 cameraVelocity = Vector3.zero;
	
	private GameObject joystickLeftGO;
	private GameObject joystickLeftBG;

	void Awake () {
		
		motor.movementDirection = Vector2.zero;
		motor.facingDirection = Vector2.zero;
		
		mainCamera = Camera.main;
		mainCameraTransform = mainCamera.transform;
		if (!character)
			character = transform;
		
		if (joystickPrefabl) {
			joystickLeftGO = Instantiate(joystickPrefabl) as GameObject;
			joystickLeftGO.name = "Joystick Left";
			joystickLeft = joystickLeftGO.GetComponent<Joystick>();		
			
			joystickLeftBG = Instantiate(joystickbgPrefabl) as GameObject;
			
			// Slot 0 holds the stick and slot 1 its background.
			UIManager.Joystick[0] = joystickLeftGO;
			UIManager.Joystick[1] = joystickLeftBG;
		}

		Start();
	}
	
	private Quaternion screenMovementSpace;
	private Vector3 screenMovementForward;
	private Vector3 screenMovementRight;
	
	private void Start () {
		
		// Relies on the joystick objects created in Awake.
		GUITexture joystickLeftGT = joystickLeftGO.GetComponent<GUITexture>();
		GUITexture joystickLeftBGGT = joystickLeftBG.GetComponent<GUITexture>();
		// Both insets take their size from Screen.width, so they stay square; on a 1280x720 screen
		// the stick is 81.92 px wide at (157.44, 105.12).
		joystickLeftGT.pixelInset = new Rect(Screen.width * 0.123f, Screen.height * 0.1460f, Screen.width * 0.064f, 	Screen.width * 0.064f);
		joystickLeftBGGT.pixelInset = new Rect(Screen.width*0.07125f, Screen.height*0.06f, Screen.width*0.1675f, 	Screen.width*0.1675f);
		
		// Only the camera yaw is kept, so pushing the stick up moves along the camera's forward on
		// the ground and right along its right; the basis is computed once, so a later camera turn
		// is not followed.
		screenMovementSpace = Quaternion.Euler(0, mainCameraTransform.eulerAngles.y, 0);
		screenMovementForward = screenMovementSpace * Vector3.forward;
		screenMovementRight = screenMovementSpace * Vector3.right;
	}
	
	void OnDisable() {
		if (joystickLeft)
			joystickLeft.enabled = false;
	}
	
	void OnEnable() {
		if (joystickLeft)
			joystickLeft.enabled = true;
	}
	

	void FixedUpdate () {
		
		Vector3 playerMovePos = Vector3.zero;
		
		// handle joystick input
		motor.movementDirection = joystickLeft.position.x * screenMovementRight + joystickLeft.position.y * screenMovementForward;
		// facingDirection and the camera look-ahead keep the unnormalised vector, and only
		// movementDirection is capped to length 1. Example: stick (1, 1) gives a facing length of
		// about 1.41 but a movement length of 1.
		playerMovePos =  motor.facingDirection = motor.movementDirection;
		if (motor.movementDirection.sqrMagnitude > 1)
			motor.movementDirection.Normalize();
		
		
		// Height is pinned at 0.5 on every step.
		character.position = new Vector3(character.position.x, 0.5f, character.position.z);
		
		Vector3 cameraPos = character.position;
		Vector3 desiredCameraPos = cameraPos;
		// Clamping the followed point to x in [-77, 77] and z in [-60, 38] stops the camera at
		// those edges while the character may keep going; a character at x 90 gives a camera point
		// at x 77.
		if(cameraPos.z > 38){
			desiredCameraPos = new Vector3 (desiredCameraPos.x,desiredCameraPos.y, 38);
		}
		if(cameraPos.z < -60){
			desiredCameraPos = new Vector3 (desiredCameraPos.x,desiredCameraPos.y, -60);
		}
		if(cameraPos.x > 77){
			desiredCameraPos = new Vector3 (77,desiredCameraPos.y, desiredCameraPos.z);
		}
		if(cameraPos.x < -77){
			desiredCameraPos = new Vector3 (-77,desiredCameraPos.y, desiredCameraPos.z);
		}
		Vector3 cameraTarget = desiredCameraPos + initOffsetToPlayer + playerMovePos * cameraPreview;
		mainCameraTransform.position = Vector3.SmoothDamp(mainCameraTransform.position, cameraTarget, ref cameraVelocity, cameraSmoothing);
	}
	
	
	/// <summary>
	/// Plane.Raycast sets dist to 0 for a parallel ray and to a negative value when the plane lies
	/// behind, so the result is then the ray origin or a point behind it.
	/// </summary>
	public static Vector3 PlaneRayIntersection(Plane plane, Ray ray) {
		var dist = 0.0f;
		plane.Raycast(ray, out dist);
		return ray.GetPoint(dist);
	}
	
	public static Vector3 ScreenPointToWorldPointOnPlane (Vector3 screenPoint, Plane plane, Camera camera) {
		// Set up a ray corresponding to the screen position
		Ray ray = camera.ScreenPointToRay(screenPoint);
		return PlaneRayIntersection(plane, ray);
	}
	
	private void HandleCursorAlignment (Vector3 cursorWorldPosition) {
		if (!cursorObject)
			return;
		
		cursorObject.position = cursorWorldPosition;
		
		// The system cursor is shown only while the mouse is outside the screen.
		Screen.showCursor = (Input.mousePosition.x < 0 || Input.mousePosition.x > Screen.width || Input.mousePosition.y < 0 || Input.mousePosition.y > Screen.height);
		
		Quaternion initRotation = cursorObject.rotation;
		if (motor.facingDirection!=Vector3.zero) initRotation= Quaternion.LookRotation(motor.facingDirection);
		
		Vector3 mousePos = Input.mousePosition - mainCamera.WorldToScreenPoint(transform.position + character.up * cursorPlaneHeight);
		mousePos.z = 0;
		// Points from the character's screen position toward the mouse, turned into world space by
		// the camera rotation; cursorFacingCamera blends from the facing rotation (0) to this
		// rotation (1).
		Quaternion finalRotation = mainCameraTransform.rotation * Quaternion.LookRotation(mousePos, -Vector3.forward);
		
		cursorObject.rotation = Quaternion.Slerp(initRotation, finalRotation, cursorFacingCamera);
		
		// Depth along the camera's forward, times 0.1; a cursor 20 units deep gives 2, and
		// cursorSmallerWithDistance at 1 ignores depth for a fixed scale of 1.
		float cameraDist = 0.1f * Vector3.Dot(cursorWorldPosition - mainCameraTransform.position, mainCameraTransform.forward); 
		// A facing magnitude of 0.5 or below gives 0.7 of the scale; 4 or above gives full size.
		float inputDampening = Mathf.Lerp(0.7f, 1.0f, Mathf.InverseLerp(0.5f, 4f, motor.facingDirection.magnitude));
		cursorObject.localScale = Vector3.one * Mathf.Lerp(cameraDist, 1.0f, cursorSmallerWithDistance) * inputDampening;
		
		// O/P and K/L adjust the two cursor factors at 0.5 per second, clamped to 0..1.
		if (Input.GetKey(KeyCode.O)) cursorFacingCamera += Time.deltaTime * 0.5f;
		if (Input.GetKey(KeyCode.P)) cursorFacingCamera -= Time.deltaTime * 0.5f;
		cursorFacingCamera = Mathf.Clamp01(cursorFacingCamera);
		
		if (Input.GetKey(KeyCode.K)) cursorSmallerWithDistance += Time.deltaTime * 0.5f;
		if (Input.GetKey(KeyCode.L)) cursorSmallerWithDistance -= Time.deltaTime * 0.5f;
		cursorSmallerWithDistance = Mathf.Clamp01(cursorSmallerWithDistance);
	}
}
