/*
 * Adds a LineRenderer at start and fills it with points on a circle of radius 35 at z 90, one
 * point every 0.01 radians.
 */
using UnityEngine;

public class line_rrender : MonoBehaviour {
public Texture2D d;
	// Use this for initialization

	void Start () {


		float angStep =0.01f;
		// About 628 vertices are reserved; the loop stops at this count even if float rounding of
		// ang would allow another pass.
		int circleDivisions=(int)(6.28/angStep);
				LineRenderer lr=gameObject.AddComponent<LineRenderer>();
				lr.material = new Material (Shader.Find("Particles/Additive"));			
				lr.SetWidth(0.2f, 0.2f);
				lr.SetVertexCount(circleDivisions);
				int CurrentPoint=0;
				int Radius=35;				
				 for (float ang = 0; ang < 6.28f && CurrentPoint < circleDivisions; ang +=angStep)
				{
						float x=Radius*Mathf.Cos((ang));
						float y=Radius*Mathf.Sin((ang));					
						Vector3 pos=new Vector3(x,y,90);
						lr.SetPosition(CurrentPoint, pos);
						CurrentPoint++;
				}
		}
	// Update is called once per frame
	void Update () {
	
	}
}
