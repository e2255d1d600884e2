/*
 * Flickers a muzzle-flash transform each frame with a random scale from 0.5 to 1.5 and a random 0
 * to 90 degree angle on the chosen axis; boss flashes (tankType 1) also face the main camera.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour {
	
	public Renderer fireRender;
	private Transform _thisTransform;
	/// <summary>
	/// "z" or "x" picks the rotated axis; any other value skips rotation.
	/// </summary>
	public string rotationAxis="z";//随机旋转
	
	void Start () {
		_thisTransform=transform;
	}
	
	public int tankType;//1代表boss           2代表npc飞机1有导弹    3代表npc飞机2 没导弹
	void Update () {
		// Returns when the game is not running or the renderer is off, except at GameOver, where
		// it animates regardless.
		if(UIManager.gameState!=UIManager.GameState.run || !fireRender.enabled){
			if(UIManager.gameState!=UIManager.GameState.GameOver)
				return;
		}
		//火花始终朝向镜头
		if( tankType==1 )//boss
		_thisTransform.LookAt(Camera.main.transform);
		
		//火花随即缩小放大
		_thisTransform.localScale=Vector3.one*Random.Range(0.5f,1.5f);
		
		//火花z轴随机旋转
		if(rotationAxis=="z"){
			_thisTransform.localEulerAngles=new Vector3(_thisTransform.localEulerAngles.x,_thisTransform.localEulerAngles.y,Random.Range(0f,90f));
		}else if(rotationAxis=="x"){
			_thisTransform.localEulerAngles=new Vector3(Random.Range(0f,90f),_thisTransform.localEulerAngles.y,_thisTransform.localEulerAngles.z);
		}
		
	}
}
