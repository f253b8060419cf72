/*
 * Builds a frame of four cubes around an open rectangle and rotates it about the rectangle's
 * center. f[0] and f[1] size the opening, f[2] and f[3] place it, f[4] rotates it in degrees, and
 * delta_z sets the depth.
 */
using UnityEngine;
using System.Collections.Generic;



public class Mask {
	public int num = 0;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;

	private int z;
	private float delta_z;


	private List<string> s = new List<string>();
	private List<WWW> w = new List<WWW>();
	private List<float> f = new List<float>();
	private GameObject[] mask_cube = new GameObject[4];
	private GameObject mask_parent;
	public GameObject MAIN_PARENT;
	private float number_of_some_element;

	//---------------------------------------------
	public Mask(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, float[] _f, string[] _s, GameObject _parent, float _number_of_some_element, float _delta_z){
		num = _num;
		X = _X; 
		Y = _Y; 
		Z = _Z; 
		W = _W; 
		H = _H; 
		z = _z + 1;
		s.AddRange(_s);
		f.AddRange(_f);
		MAIN_PARENT = _parent;
		number_of_some_element = _number_of_some_element;
		delta_z = _delta_z;

		//------------------------------
		float[] temp_x = new float[4]{f[2]-2.0f*f[0],f[2],f[2]+2.0f*f[0],f[2]};
		float[] temp_y = new float[4]{f[3],f[3]+2.0f*f[1],f[3],f[3]-2.0f*f[1]};
		// Side cubes are 3*f[0] wide and top/bottom cubes 3*f[1] tall, centered 2*f[0] or 2*f[1]
		// out, so the inner edges lie half a size from the center; f[0] = 2 leaves an opening from
		// -1 to 1.
		float[] temp_scale_x = new float[4]{f[0]*3.0f,f[0]*2.0f,f[0]*3.0f,f[0]*2.0f};
		float[] temp_scale_y = new float[4]{f[1]*2.0f,f[1]*3.0f,f[1]*2.0f,f[1]*3.0f};
		float temp_scale_z = 2.0f*delta_z;
		float temp_z = Z + delta_z;
		

		// Flipping f[3] and every temp_y makes a positive input y move the frame down.
		f[3] *= -1.0f;
		temp_y[0] *= -1.0f;
		temp_y[1] *= -1.0f;
		temp_y[2] *= -1.0f;
		temp_y[3] *= -1.0f;


		mask_parent = new GameObject("mask_parent_"+num); 
		mask_parent.transform.parent = MAIN_PARENT.transform;
		mask_parent.transform.localPosition = new Vector3(X+f[2],Y+f[3],temp_z);

		for(int i = 0; i<mask_cube.Length; i++){
			mask_cube[i] = GameObject.CreatePrimitive(PrimitiveType.Cube);
			mask_cube[i].name = "mask_" + i + "_" + num;
			mask_cube[i].transform.parent = MAIN_PARENT.transform;
			mask_cube[i].transform.localPosition = new Vector3(X+temp_x[i],Y+temp_y[i],temp_z);
			mask_cube[i].transform.localScale = new Vector3(temp_scale_x[i],temp_scale_y[i],temp_scale_z);
			mask_cube[i].GetComponent<Renderer>().material = Resources.Load("Material/back",typeof(Material)) as Material;
			// Queue 4000 draws the cubes after Unity's default opaque (2000) and transparent
			// (3000) queues.
			mask_cube[i].GetComponent<Renderer>().material.renderQueue = 4000;
		}


		// Reparenting keeps each cube's position, so rotating mask_parent, which sits at the
		// opening's center, turns the whole frame about that center.
		for(int i = 0; i<mask_cube.Length; i++){
			mask_cube[i].transform.parent = mask_parent.transform;
		}

		//------------------------------
		mask_parent.transform.Rotate(0.0f,0.0f,-1.0f*f[4]);


	}
	//---------------------------------------------
}
