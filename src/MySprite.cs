using UnityEngine;

[ExecuteInEditMode]
public class MySprite : MonoBehaviour {
	public UIAtlas atlas;
	public string spriteName;
	
	void Start()
	{
		if(!Application.isPlaying)
		{
		    ChangeSprite();
		}
		else
		{
			ChangeSprite();
			Destroy(this);
		}
	}
	
	void ChangeSprite()
	{
	}
	
	void Update()
	{
		ChangeSprite();
	}
}
