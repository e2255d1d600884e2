/*
 * Pools prefab copies. Init makes bufferSize inactive copies under a new parent beneath
 * bufferParent, so bufferParent must be set first. GetGameObject hands back an inactive copy, or a
 * fresh spare named CanDestroy when none is free.
 */
using UnityEngine;

[System.Serializable]
public class Buffers
{
	public string name;	
	public Buffer[] buffer;
}

[System.Serializable]
public class Buffer
{
	public GameObject prefab;
	[HideInInspector]
	public Transform bufferParent;
	public int bufferSize;
	GameObject objParent;
	GameObject[] objects;
	GameObject obj;
	int index = 0;
	public void Init ()
	{
		objects = new GameObject[bufferSize];
		objParent = new GameObject(prefab.name);
		objParent.transform.parent = bufferParent;
		//actual asset load
		for (int i = 0; i < bufferSize; i++) {
			objects [i] = Object.Instantiate (prefab) as GameObject;
			objects [i].transform.parent = objParent.transform;
			objects [i].SetActiveRecursively (false);
		}
	}
	public GameObject GetGameObject ()
	{
		//Search an unactive asset
		for (int i = 0; i < bufferSize; i++) {
			// index persists between calls, so the search resumes after the copy last returned;
			// with bufferSize 3 and index 1 it checks slots 1, 2, 0.
			obj = objects [index];
			index = (index + 1) % bufferSize;
			if (!obj.activeSelf) {
				break;
			}	
		}

		if (obj == null) {
			//Instantiate asset
			obj = Object.Instantiate (prefab) as GameObject;
			obj.SetActiveRecursively (false);
			obj.name = "CanDestroy";
			obj.transform.parent = objParent.transform;
			return obj;
		} else if (obj.activeSelf) {
			obj = Object.Instantiate (prefab) as GameObject;
			obj.SetActiveRecursively (false);
			obj.name = "CanDestroy";
			obj.transform.parent = objParent.transform;
			return obj;
		} else {
			return obj;
		}
	}
}
