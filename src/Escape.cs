using UnityEngine;

public class Escape : MonoBehaviour
{
    /// <summary>
    /// Static so any screen can block back-key handling globally.
    /// </summary>
    public static bool StopEscape=false;
	// Update is called once per frame
	void Update () {
		 if (Input.GetKeyUp(KeyCode.Escape) &&StopEscape==false) {
         // Lets the back key act like a click on this object.
         transform.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
        }
	}
}
