/*
 * Runs a once-per-day reward popup: on the first open of a day it updates the login streak, rolls
 * up to four reward digits and starts tweens that scroll each digit's reel to its value. Init
 * re-enables claiming after three seconds, and Receive adds the digits as gold and saves.
 */
using UnityEngine;
using System;

public class DayLogIn : MonoBehaviour {
	public TweenPosition[] TP;
	public BoxCollider rewardBox;
	public UISprite[] rewardLabel;
	private int [] rewardGold = new int[4];
	public GameObject[] obj;
	void Start () {
		UIManager.isClickButton = false;
		// preDay holds the claim's date as a day count, so months and years do not wrap it.
		int today=(DateTime.Today-DateTime.MinValue).Days;
		if(UIManager.preDay==today)
		Destroy(gameObject);
		else
		{
		 rewardBox.enabled=false;
		for(int i=0;i<2;i++)
		{
			rewardLabel[i].color = new Color (0.5f,0.5f,0.5f);
		}
		// A gap of more than one day resets the streak, while a login yesterday extends it,
		// unlocking the third slot from index 1 and the fourth from index 3.
		if(UIManager.preDay!=today-1)
		UIManager.dayLogIndex=0;	
		else
		{
			UIManager.dayLogIndex++;
			if(UIManager.dayLogIndex>=1)
			UIManager.firstDayLogIn[0]=1;
			if(UIManager.dayLogIndex>=3)
			UIManager.firstDayLogIn[1]=1;
		}
		UIManager.preDay=today;
		}
		
		
		
		
		// Integer Range excludes its max, so the ones digit is 0 to 9 and the tens digit 4 to 9; a
		// digit d sends its reel to y = -d*110, and 0 goes to -1100.
		rewardGold[0]=UnityEngine.Random.Range(0,10);
		rewardGold[1]=UnityEngine.Random.Range(4,10);
		if(rewardGold[0]==0)
		TP[0].to=new Vector3(158,-1100,0);
		else
		TP[0].to=new Vector3(158,-rewardGold[0]*110,0);
		
		
		if(rewardGold[1]==0)
		TP[1].to=new Vector3(47,-1100,0);
		else
		TP[1].to=new Vector3(47,-rewardGold[1]*110,0);
		
		if(UIManager.firstDayLogIn[0]==1)
		{
		obj[0].SetActive(false);
		// Rolls 0 to 10 pass, an 11% chance, and Range(0,2) then still gives 0 half the time.
		if(UnityEngine.Random.Range(0,100)<=10)
		rewardGold[2] = UnityEngine.Random.Range(0,2);
		else
		rewardGold[2] = 0;
		
		if(rewardGold[2]==0)
		TP[2].to=new Vector3(-62,-1100,0);
		else
		TP[2].to= new Vector3(-62,-rewardGold[2]*110,0);
		
		}
		else
		obj[1].SetActive(false);
		
		
		
		if(UIManager.firstDayLogIn[1]==1)
		{
		obj[2].SetActive(false);
		// A 2% chance of a 1 in the thousands slot.
		if(UnityEngine.Random.Range(0,100)<=1)
		rewardGold[3] = 1;
		else
		rewardGold[3] = 0;
		
		if(rewardGold[3]==0)
		TP[3].to=new Vector3(-170,-1100,0);
		else
		TP[3].to= new Vector3(-170,-rewardGold[3]*110,0);
		}
		else
		obj[3].SetActive(false);
		
		
		for(int i=0;i<4;i++)
		TP[i].enabled=true;
		
		Invoke("Init",3f);
		
	}
	
	void Init()
	{
		rewardBox.enabled=true;
		for(int i=0;i<2;i++)
		{
			rewardLabel[i].color = new Color (1f,1f,1f);
		}
	}
	
	
 
    
	void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
			case "Receive":
			// Digits combine by place value, so slots 3 to 0 holding 0, 1, 5, 3 give 153 gold.
			PlayerManager.AddGold(rewardGold[3]*1000+rewardGold[2]*100+rewardGold[1]*10+rewardGold[0]);
			Destroy(gameObject);
			UIManager.UIManagerScript.UpdateMenu((int)UIManager.MenuName.DayProps);
			UIManager.SaveData();
			break;
        }
	}
 
	
}
