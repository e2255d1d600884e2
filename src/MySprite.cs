using UnityEngine;

[ExecuteInEditMode]
public class MySprite : MonoBehaviour {
	public UIAtlas atlas;
	public string spriteName;
	
	void Start()
	{
		// In the editor it refreshes every frame as a preview. In play mode it applies once and
		// removes this component.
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
	
	/// <summary>
	/// Shows the atlas sprite on this object's material: the atlas texture, offset and scale from
	/// the sprite's rectangle (counted from the top) over the texture's size.
	/// </summary>
	void ChangeSprite()
	{
		UISpriteData sprite = atlas.GetSprite(spriteName);
		Texture tex = atlas.spriteMaterial.mainTexture;
		Vector2 size = new Vector2((float)sprite.width / tex.width, (float)sprite.height / tex.height);
		// V is flipped because texture offsets count from the bottom. Example: 512-pixel texture,
		// sprite y 0, height 128 gives offset y 1 - 128/512 = 0.75 and scale 0.25.
		Vector2 offset = new Vector2((float)sprite.x / tex.width, 1.0f - (float)(sprite.y + sprite.height) / tex.height);
		renderer.material.mainTexture = tex;
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}
	
	void Update()
	{
		ChangeSprite();
	}
}
