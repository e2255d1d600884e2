/*
 * Shakes the camera for two seconds after each enable by adding a fast sine offset to one
 * projection element, then restores the matrix saved in Start and disables itself.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	public Camera thisCamera;
	private Matrix4x4 originalProjection;
	private float t;
	
	void Start()
	{
		originalProjection = thisCamera.projectionMatrix;
	}
	
	void OnEnable()
	{
		t = 0;
	}
	
	void Update () {
		t += Time.deltaTime;
		if (t < 2f)
		{
		    Matrix4x4 perspectiveMatrix = originalProjection;
		    //计算平移
		    perspectiveMatrix.m12 += Mathf.Sin(Time.time * 80) * 0.05f;
		    thisCamera.projectionMatrix = perspectiveMatrix;
		}
		if(t> 2f)
		{
			t = 0;
			enabled = false;
		    thisCamera.projectionMatrix = originalProjection;
		}
	}
}
