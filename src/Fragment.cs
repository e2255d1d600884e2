/*
 * Returns this object to the ObjectBuffer pool three seconds after each enable.
 */
using UnityEngine;

public class Fragment : MonoBehaviour {
	void OnEnable()
	{
		Invoke("DestroyThis",3f);
	}
	void DestroyThis()
	{
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
