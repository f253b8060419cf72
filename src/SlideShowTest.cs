/*
 * Builds a three-slide gallery from Unity plane primitives when the component starts. Textures
 * come from the inspector list texTmp and the layout comes from the fixed f array. Two mask
 * planes, using a material loaded from Resources, flank the slides, and an invisible listener
 * plane covers them and gets OnTouchScript.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideShowTest : MonoBehaviour
{
	GameObject[] obj = new GameObject[3];
	GameObject[] mask = new GameObject[2];
	GameObject touch_listener_obj;
	/// <summary>
	/// f[0] is the slide width scale and the horizontal spacing, f[1] the height scale, and
	/// f[2]/f[3] an offset added to X/Y.
	/// </summary>
	float[] f = new float[]{40,20,0,0,6};
	/// <summary>
	/// z is added to Z for every object, so by default the whole set sits 98 units further along z.
	/// </summary>
	public float W = 800, H = 600, z = 98;
	public int num;
	public float X,Y,Z;
	public List<Texture2D> texTmp = new List<Texture2D>();

	void Start()
	{
		obj[0] = GameObject.CreatePrimitive(PrimitiveType.Plane);
		obj[1] = GameObject.CreatePrimitive(PrimitiveType.Plane);
		obj[2] = GameObject.CreatePrimitive(PrimitiveType.Plane);
		mask[0] = GameObject.CreatePrimitive(PrimitiveType.Plane);
		mask[1] = GameObject.CreatePrimitive(PrimitiveType.Plane);
		touch_listener_obj=GameObject.CreatePrimitive(PrimitiveType.Plane);
		
		obj[0].name = "SlideShow_"+num.ToString()+"_prev";
		obj[1].name = "SlideShow_"+num.ToString()+"_current";
		obj[2].name = "SlideShow_"+num.ToString()+"_next";
		mask[0].name = "SlideShow_"+num.ToString()+"_Left_mask";
		mask[1].name = "SlideShow_"+num.ToString()+"_Right_mask";
		touch_listener_obj.name = "SlideShow_"+num.ToString()+"_Touch_Listener";
		
		// The listener is made fully transparent while keeping the plane's collider.
		touch_listener_obj.GetComponent<Renderer>().material.shader = Shader.Find("Transparent/Diffuse");
		Color c = touch_listener_obj.GetComponent<Renderer>().material.color;
		touch_listener_obj.GetComponent<Renderer>().material.color = new Color(c.r,c.g,c.b,0);
		
		mask[0].GetComponent<Renderer>().material = Resources.Load("Material/back", typeof(Material)) as Material;
		mask[1].GetComponent<Renderer>().material = Resources.Load("Material/back", typeof(Material)) as Material;
		
		// Same image order as SlideShow: two images give texTmp[1], texTmp[0], texTmp[1]. The list
		// needs at least one image, since an empty list reaches the else branch and texTmp[1]
		// throws ArgumentOutOfRangeException. A scale of (-1,-1) mirrors each texture on both
		// axes.
		if(texTmp.Count == 1){
			obj[0].GetComponent<Renderer>().material.mainTexture = texTmp[0];	obj[0].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[1].GetComponent<Renderer>().material.mainTexture = texTmp[0];	obj[1].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[2].GetComponent<Renderer>().material.mainTexture = texTmp[0];	obj[2].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[0].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			obj[1].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			obj[2].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
		} else if(texTmp.Count == 2){
			obj[0].GetComponent<Renderer>().material.mainTexture = texTmp[1];	obj[0].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[1].GetComponent<Renderer>().material.mainTexture = texTmp[0];	obj[1].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[2].GetComponent<Renderer>().material.mainTexture = texTmp[texTmp.Count-1];	obj[2].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[0].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			obj[1].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			obj[2].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
		} else {
			obj[0].GetComponent<Renderer>().material.mainTexture = texTmp[1];	obj[0].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[1].GetComponent<Renderer>().material.mainTexture = texTmp[0];	obj[1].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[2].GetComponent<Renderer>().material.mainTexture = texTmp[texTmp.Count-1];	obj[2].GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1,-1);
			obj[0].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			obj[1].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
			obj[2].GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
		}
		
		
		// Neighbors sit one f[0] to each side and 0.001 further along z than the current slide;
		// with the defaults they are at X-40 and X+40.
		obj[0].transform.position = new Vector3(X+f[2]-f[0],Y+f[3],Z+z+0.001f);
		obj[1].transform.position = new Vector3(X+f[2],Y+f[3],Z+z);
		obj[2].transform.position = new Vector3(X+f[2]+f[0],Y+f[3],Z+z+0.001f);
		
		// Masks sit 1.5 times f[0] out, at X-60 and X+60 by default, at the current slide's depth,
		// with twice a slide's width scale.
		mask[0].transform.position = new Vector3(X+f[2]-1.5f*f[0],Y+f[3],Z+z);
		mask[1].transform.position = new Vector3(X+f[2]+1.5f*f[0],Y+f[3],Z+z);
		// The listener sits 0.001 toward negative z from the current slide.
		touch_listener_obj.transform.position = new Vector3(X+f[2],Y+f[3],Z+z-0.001f);
		
		obj[0].transform.localScale = new Vector3(f[0], f[1], 0.01f);
		obj[1].transform.localScale = new Vector3(f[0], f[1], 0.01f);
		obj[2].transform.localScale = new Vector3(f[0], f[1], 0.01f);
		mask[0].transform.localScale = new Vector3(2 * f[0], f[1] + 0.1f,0.01f);
		mask[1].transform.localScale = new Vector3(2 * f[0], f[1] + 0.1f,0.01f);
		touch_listener_obj.transform.localScale = new Vector3(f[0] + 1,f[1],0.01f);
		
		// Only gallery_size and _texture are set on OnTouchScript here, and startShow is not
		// called.
		touch_listener_obj.AddComponent<OnTouchScript>();
		((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript"))).gallery_size = texTmp.Count;
		((OnTouchScript)(touch_listener_obj.GetComponent("OnTouchScript")))._texture = texTmp.ToArray();
	}
	
	void Update ()
	{
	}
}
