/*
 * Shows a random cell of a 3x3 texture atlas and fades it out over ten seconds, then returns the
 * object to ObjectBuffer.
 */
using UnityEngine;



	public class TexAnima:MonoBehaviour
	{
		private int _currentIndex;
		private float alpha;

		// Use this for initialization	
		void Start ()
		{
			_currentIndex = Random.Range (0, 9);
			
			Vector2 size = new Vector2 (0.33f, 0.33f);
			int indexX = _currentIndex % 3;
			int indexY = _currentIndex / 3;
			// Rows count from the top: index 5 gives column 2, row 1, offset (0.66, 0.34).
			Vector2 offset = new Vector2 (indexX * size.x, 1.0f - size.y - indexY * size.y);
			renderer.material.SetTextureOffset ("_MainTex", offset);
			renderer.material.SetTextureScale ("_MainTex", size);
	
		}
		
		void OnEnable ()
		{	
			// Reset on each enable so reused objects fade again, while the cell chosen in Start
			// stays.
			alpha = 1;

		}
	
		// Update is called once per frame
		void Update ()
		{
			alpha -= Time.deltaTime * 0.1f;
			if (alpha <= 0) {
				alpha = 0;
				DestroyThis ();
			}
			renderer.material.color = new Color (1, 1, 1, alpha);
		}
	
		void DestroyThis ()
		{
		   //销毁对象
			ObjectBuffer.DestroyBufferObject (gameObject);
	
		}
	
	
	
	
	
	
	


		
	}
