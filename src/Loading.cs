/*
 * Loading screen that shows a random tip and loads scene 1 asynchronously. It widens loadSprite
 * with progress each frame, then removes itself and opens the Game menu.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	public UISprite loadSprite;
	public UILabel tip;
	AsyncOperation async = null;	//异步operation

	string[] tipString = new string[4]{"“钢铁屠夫”是最强战斗机体。","“困难”模式可以得到更多金币。","每个关卡达成3星后，可以得到更多奖励。","金币不是万能的，没有金币是万万不能的。"};
	
	void Start () {
		// The integer Range excludes its maximum, so indices 0 to 3 cover all four tips.
		tip.text = tipString[Random.Range(0,4)];
		StartCoroutine(Load());
	}
	
	IEnumerator Load()
	{
		async=Application.LoadLevelAsync(1);
		yield return async;
		async=null;	//销毁异步operation
		NGUITools.Destroy(gameObject);
		UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.Game);	//加载新场景
	}
	
		
	void Update () {
		if(async!=null)		//在异步加载
		{
			// At progress 1 the bar is 599 wide; at 0.5 it is (int)299.5 = 299.
			loadSprite.width = (int)(599*async.progress);	//进度条更新
		}
	}
}
