/*
 * Bridges ads and quitting to static methods on the Android activity through AndroidJavaObject; on
 * other platforms it only logs, and ShowAd completes at once. ShowAdFinish sends "ShowAdFinish" to
 * the object last passed to ShowAd. Start must set sdk before ShowAd runs off Android.
 */
using UnityEngine;

public class SDK : MonoBehaviour{
	public static SDK sdk;
	static AndroidJavaClass unityClass;
	static AndroidJavaObject currActivity;
	
	/// <summary>
	/// The last object given to ShowAd; a call with null clears it, so the finish message reaches
	/// no one.
	/// </summary>
	static GameObject ADObj;
	void Start(){ 
		DontDestroyOnLoad(gameObject);			
		sdk=this;
		Init();
	}
	
	public void ShowAdFinish(string id){
		if(ADObj)
		ADObj.SendMessage("ShowAdFinish");
	}
	
	static void Init(){
		if(Application.platform==RuntimePlatform.Android){
			try{
				// Gets the current activity from UnityPlayer; a failure is logged, and later calls
				// then raise inside their own catch.
				unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
				currActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
			}catch(System.Exception ex){
				Debug.Log(ex);
			}
		}
	}
	
	static public void ShowAd(int type,GameObject obj=null){
		ADObj=obj;
		 if (Application.platform == RuntimePlatform.Android) {     
	       try {     
	           currActivity.CallStatic("ShowAd", new object[]{type});   
	       } catch (System.Exception ex) {     
	           Debug.Log(ex);   
	       }                          
	    }else{
	    	Debug.Log("ShowAd-----------"+type);
	    	// Off Android the finish fires immediately, with the id unused.
	    	sdk.ShowAdFinish("1");
	    }
	}
	static public void CloseAd(){
		 if (Application.platform == RuntimePlatform.Android) {     
	       try {     
	           currActivity.CallStatic("CloseAd",  new object[0]);   
	       } catch (System.Exception ex) {     
	           Debug.Log(ex);   
	       }                          
	    }else{
	    	Debug.Log("CloseAd-----------");
	    }
	}
	
	/// <summary>
	/// Returns true unless the Java method answers false; if that call throws, the app quits.
	/// </summary>
	static public bool QuiteGame(){
		bool has=true;
		 if (Application.platform == RuntimePlatform.Android) {     
	       try {     
	           has=currActivity.CallStatic<bool>("QuiteGame" );     
	       } catch (System.Exception) {     
	           Application.Quit();
	       }                          
	    }else{
	    	
	    }
	    return has;
	}
	
}
