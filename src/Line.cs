/*
 * Draws a beam as a four-vertex quad between two helper transforms. In move1 the tip travels
 * toward point[1] at 180 units/s, and within 3 units it sets moveOver and switches to move2. In
 * move2 the quad spans both endpoints while alpha falls from 1 at 1.5 per second, about 0.67 s,
 * then the beam and helpers are destroyed. A six-frame vertical sprite sheet advances every 0.1 s,
 * and the beam is removed early if either endpoint is gone or inactive.
 */
using UnityEngine;
using System.Collections.Generic;
public class Line : MonoBehaviour {
	private MeshFilter thisMeshFilter;
	
	public Transform[] point;
	/// <summary>
	/// Helper objects made in Start; DestroyThis removes them with the beam.
	/// </summary>
	private Transform point1;
	private Transform point2;
	
	string moveState="move1";
	
	private MeshRenderer thisMeshRender;
	[HideInInspector]
	public bool moveOver;

	Vector3[] newVertices = new Vector3[4];
    Vector2[] newUV = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
    /// <summary>
    /// Two triangles over vertices 2-0-3 and 3-0-1, giving the quad whose corners ChangeMesh sets
    /// each frame.
    /// </summary>
    int[] newTriangles = { 2, 0, 3, 3, 0, 1};
	int Index  = 0;
	float t = 0;
	float a=1.0f;
	static Dictionary<string,int> bg;
	void Start () {
		// Both helpers start 2 units above point[0]; move1 then places point1 exactly on point[0]
		// each frame.
		point1=(new GameObject( "point1")).transform;
		point2=(new GameObject( "point2")).transform;
		point1.position=point[0].position+new Vector3(0,2,0);
		point2.position=point[0].position+new Vector3(0,2,0);
		thisMeshFilter=GetComponent<MeshFilter>();
		thisMeshFilter.mesh.uv=newUV;
		thisMeshFilter.mesh.triangles=newTriangles;
		thisMeshRender=GetComponent<MeshRenderer>();
	}
	
	void Update () {
        if (point[1] == null || point[0] == null)
        {
            DestroyThis();
            return;
        }
        if (point[1].gameObject.activeSelf == false || point[0].gameObject.activeSelf == false)
        {
            DestroyThis();
            return;
        }		
		switch(moveState){
			case "move1":
				point1.position=point[0].position;
				point2.LookAt(point[1].position);
				// The tip faces the target each frame before stepping, so it follows a moving
				// target.
				point2.Translate(Vector3.forward*Time.deltaTime*180);
								
				if(Vector3.Distance(point2.position,point[1].position)<=3.0f){
					moveOver=true;
					moveState="move2";
				}
			break;
			
			case "move2":
				point1.position=point[0].position;
				point2.position=point[1].position;
				
				// Fade rate 1.5 per second, so full opacity reaches 0 in about 0.67 s.
				a=a-Time.deltaTime*1.5f;
				if(a<=0.0f){
					a=0;
					DestroyThis();
				}
				thisMeshRender.material.color=new Color(1,1,1,a);
			break;
		}	
		Offset();	
		// Side vector is unit length across the beam, giving a quad 2 units wide from the muzzle to
		// the moving tip.
		ChangeMesh(Vector3.Cross( (point2.position-point1.position).normalized,Vector3.up) );
	}
	
	/// <summary>
	/// Corners 0 and 1 sit at the start and 2 and 3 at the tip, each offset by the side vector.
	/// </summary>
	private void ChangeMesh(Vector3 vec){
		newVertices[0] = point1.position - vec;
        newVertices[1] = point1.position + vec;
        newVertices[2] = point2.position - vec;
        newVertices[3] = point2.position + vec;
		thisMeshFilter.mesh.vertices=newVertices;
	}
	void DestroyThis(){
		Destroy(gameObject);
		Destroy(point1.gameObject);
		Destroy(point2.gameObject);
	}
	
	void Offset() 
    {
        t += Time.deltaTime;
        if (t > 0.1f) 
        {
            t = 0;
            Index++;
            if (Index >= 6)
                Index = 0;

            // A 1 x 6 sheet: u is always 0 and v equals Index, so Index 0 gives y offset 1 - 1/6,
            // about 0.833 at the top row, and Index 5 gives 0.
            Vector2 size = new Vector2(1.0f, 1.0f / 6.0f);
            int u = Index % 1;
            int v = Index / 1;
            Vector2 offset = new Vector2(u * size.x, 1 - size.y - (v * size.y));
            thisMeshRender.material.SetTextureOffset("_MainTex", offset);
            thisMeshRender.material.SetTextureScale("_MainTex", size);
        }
	}
}
