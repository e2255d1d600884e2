/*
 * Swaps the materials of the listed mesh and skinned renderers between two arrays that share one
 * index. ChangeColor picks the index. Flash shows the hit material for 0.1 s and then restores the
 * normal one. OnEnable resets to index 0.
 */
using UnityEngine;
using System.Collections;

public class MaterialFlash : MonoBehaviour {
	public MeshRenderer[] myRender;
	public SkinnedMeshRenderer[] skinRender;
	public Material[] materialNormal;
	public Material[] materialHit;
	
	private int index = 0;
	private bool _isFlash = false;
	
	void OnEnable()
	{
		// A flash cut off by deactivation leaves the hit material and the flag set; clearing both
		// here restores the look and re-enables Flash.
		_isFlash = false;
		index = 0;
		for(int i=0;i<skinRender.Length;i++)
		{
			skinRender[i].material = materialNormal[index];
		}
		for(int j=0;j<myRender.Length;j++)
		{
			myRender[j].material = materialNormal[index];
		}
	}
	
	public void ChangeColor(int colorIndex)
	{
		// The index must be valid in both materialNormal and materialHit, because FlashChange
		// reads materialHit with it.
		index = colorIndex;
		for(int i=0;i<skinRender.Length;i++)
		{
			skinRender[i].material = materialNormal[index];
		}
		for(int j=0;j<myRender.Length;j++)
		{
			myRender[j].material = materialNormal[index];
		}
	}
	
	//闪烁效果
	public void Flash()
	{
		// Calls made while a flash is running are ignored, so hits arriving faster than 0.1 s
		// apart do not stack.
		if(!_isFlash)
		{
			_isFlash = true;
		    StartCoroutine("FlashChange");
		}
	}
	IEnumerator FlashChange()
	{
		for(int i=0;i<skinRender.Length;i++)
		{
			skinRender[i].material = materialHit[index];
		}
		for(int j=0;j<myRender.Length;j++)
		{
			myRender[j].material = materialHit[index];
		}
		
		yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i<skinRender.Length;i++)
		{
			skinRender[i].material = materialNormal[index];
		}
		for(int j=0;j<myRender.Length;j++)
		{
			myRender[j].material = materialNormal[index];
		}
		_isFlash = false;
	}
}
