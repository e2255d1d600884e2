// Stand-in for the NGUI widgets and helpers that the game's menus use: widgets, an atlas, tweens,
// NGUITools, RealTime and UIButtonMessage. No drawing: widgets keep their state.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIWidget : UIWidgetContainer
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget { }

public class UISpriteData
{
	public string name;
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	// The sprite's rectangle in texture pixels, counted from the top left.
	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	public void MakePixelPerfect()
	{
		UISpriteData s = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (s == null) return;
		width = s.width;
		height = s.height;
	}
}

// Plays over unscaled time once enabled; at its end sends callWhenFinished to eventReceiver.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;

	void OnEnable() { factor = 0; }
	void Update()
	{
		factor = Mathf.Min(1, factor + (duration > 0 ? RealTime.deltaTime / duration : 1));
		Sample(factor);
		if (factor < 1) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, gameObject, SendMessageOptions.DontRequireReceiver);
	}
	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }
}

public static class NGUITools
{
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public static class RealTime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

// What a tap on a button does: OnClick sends functionName with the button to target.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	void OnClick()
	{
		if (enabled) (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
