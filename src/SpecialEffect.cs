/*
 * UI effect whose behaviour depends on type: boss and warn sit at fixed local positions, warn
 * blinks and removes itself after two seconds, and gold or untyped effects follow a world position
 * by projecting it onto the UI camera each frame.
 */
using UnityEngine;

	public class SpecialEffect : MonoBehaviour
	{
		public Vector3 createPos = new Vector3();
		private Vector3 screenPos = new Vector3();
		private Vector3 Pos = new Vector3();
	
		public string type;
		public UITexture warnSprite;
		public UILabel gold;
		[HideInInspector]
		public int goldNum = 0;
		private Transform _thisTransform;
		private float time = 0;
	
	  
		void Start ()
		{
			_thisTransform = transform;
			if (type == "boss") {
			_thisTransform.localPosition = new Vector3 (0, 106, 2);
			} else if (type == "warn") {
				Invoke ("DestroyThis", 2);
				_thisTransform.localPosition = new Vector3 (0, -69, 2);
			} else if (type == "gold") {
				gold.text = "+UI_" + goldNum.ToString ();
			}
		
		}
	
	

		void Update ()
		{
			// Frozen whenever the game is not running.
			if (UIManager.gameState != UIManager.GameState.run)
				return;
			
			if (type == "warn") {
				time += Time.deltaTime * 10;						
				// Hidden for the second half of every 0.2 s period, giving a 0.1 s on/off blink.
				if (Time.time % 0.2f > 0.1f) {
					warnSprite.enabled = false;
				} else {
					warnSprite.enabled = true;
				}
	
			} else if (type == string.Empty || type == "gold") {
		
				screenPos = Camera.main.WorldToScreenPoint (createPos);
			
				Vector3 vec = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint (screenPos);
				_thisTransform.position = new Vector3 (vec.x, vec.y, 1.0f);
			}
		
		
		}
	
	  
		void DestroyThis ()
		{
			Destroy (gameObject);
		}
	
       
	
	}
