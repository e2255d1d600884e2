using UnityEngine;

public class MM : MonoBehaviour {
	private static AndroidJavaClass unityClass; 
	private static AndroidJavaObject currActivity;
	private static bool init = false;
	
	private static void Init() {
    }

    public static void Buy(string ID) {
    }
}
