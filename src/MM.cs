/*
 * Sends purchase codes to a Buy method on the current Android activity; on other platforms it only
 * logs the code. Init looks up the activity once, on first use.
 */
using UnityEngine;

public class MM : MonoBehaviour {
	private static AndroidJavaClass unityClass; 
	private static AndroidJavaObject currActivity;
	private static bool init = false;
	
	private static void Init() {
		if(init)
			return;
		// The flag is set before the lookup, so a failed lookup is not tried again.
		init = true;
		if(Application.platform==RuntimePlatform.Android){
			try{
				unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				currActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
			}catch(System.Exception ex){
				Debug.Log(ex);
			}
		}
    }

    public static void Buy(string ID) {
		Init();
		if(Application.platform==RuntimePlatform.Android){
			try{
				// If Init could not get the activity, this call throws, and the exception is
				// caught and logged.
				currActivity.Call("Buy", ID);
			}catch(System.Exception ex){
				Debug.Log(ex);
			}
		}else{
			Debug.Log("Buy-----------"+ID);
		}
    }
}
