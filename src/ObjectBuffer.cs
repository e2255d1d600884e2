/*
 * Scene singleton that builds every configured pool on Awake, each Buffers group under its own
 * child object. Static calls take a positioned, active object from a pool and give it back.
 */
using UnityEngine;

public class ObjectBuffer : MonoBehaviour
{
	static ObjectBuffer objectBuffer;
	public Buffers[] buffer;
	
	void Awake ()
	{
		// The static methods reach the pools only through this field, so Awake must run before
		// they are called.
		objectBuffer = this;

		for (int i = 0; i < buffer.Length; i++) {//initialize Buffers
			GameObject bufferGroup = new GameObject(buffer[i].name);
			bufferGroup.transform.parent = transform;
			
			for (int j = 0; j < buffer[i].buffer.Length; j++) {
				buffer[i].buffer[j].bufferParent = bufferGroup.transform;
				buffer[i].buffer[j].Init();
			}
		}
	}
	
	public static GameObject InstantiateObject (int bufferIndex, int objectIndex, Vector3 pos, Quaternion mRotation)
	{
		if(objectIndex >= objectBuffer.buffer[bufferIndex].buffer.Length)		
			print(objectIndex);
		GameObject bufferObject = objectBuffer.buffer [bufferIndex].buffer [objectIndex].GetGameObject ();
		bufferObject.transform.position = pos;
		bufferObject.transform.rotation = mRotation;
		bufferObject.SetActiveRecursively(true);
		return bufferObject;
	}
	
	public static void DestroyBufferObject (GameObject obj)
	{
		// Spares made when a pool was full carry this name and are destroyed; pooled copies are
		// only deactivated so they can be reused.
		if (obj.name == "CanDestroy") {
			Destroy (obj);
		} else {
			obj.SetActive (false);
		}
	}
}
