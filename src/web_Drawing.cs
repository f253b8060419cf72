/*
 * Offers three IMGUI buttons. One downloads a text file and plays a delayed move, scale, fade and
 * rotate on pct_cube; one downloads an image onto Target's material; one creates five primitives
 * under Target. Update polls the two downloads each frame and handles each result once.
 */
using UnityEngine;
public class web_Drawing : MonoBehaviour {
	public GameObject pct_cube;
	// Use this for initialization
	void Start () {
		print("sdfsdf");
	}
	public GameObject Target;
	
	// Update is called once per frame
	private WWW WEB_Image;
	private Texture2D Image;
	/// <summary>
	/// Each flag is set when its request starts and cleared once its result is handled, so a
	/// finished download is processed only once.
	/// </summary>
	private bool WEB_Image_Loading;
	private WWW WEB_Text;
	private bool WEB_Text_Loading;
	void Update () {
		// A progress of 1 means the download has finished; the flag check comes first, so the WWW
		// field is read only after a request was started.
		if (WEB_Text_Loading == true && WEB_Text.progress >= 1)
		{
			print(WEB_Text.text);
			WEB_Text_Loading = false;
		}
		if (WEB_Image_Loading == true && WEB_Image.progress >= 1)
		{
			print(WEB_Image.size);
			Destroy(Image);
			Image=new Texture2D(1024,1024,TextureFormat.DXT1,false);
			// Fills the placeholder texture from the downloaded bytes before it is assigned to
			// Target.
			WEB_Image.LoadImageIntoTexture(Image);
			Target.GetComponent<Renderer>().material.mainTexture = Image;
			WEB_Image_Loading = false;
		}
	}
	private GameObject df;

	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 200, 100), "START TEXT")) 
		{
			WEB_Text = new WWW("http://assets.example/user/url.txt");
			WEB_Text_Loading = true;
			iTween.MoveTo(pct_cube,iTween.Hash("x",-30,"y",-40,"delay",1.0f,"time",2,"easetype",iTween.EaseType.easeInOutQuad));
			// The scale starts after 0.5 s and the other tweens after 1 s, each running for 2 s.
			iTween.ScaleTo(pct_cube,iTween.Hash("x",36,"y",36,"delay",0.5f,"time",2,"easetype",iTween.EaseType.easeInOutQuad));
			Color alfaCube=pct_cube.GetComponent<Renderer>().material.color;
			// Alpha is set to 0 first, so the FadeTo to 1 fades the cube in after its delay.
			pct_cube.GetComponent<Renderer>().material.color=new Color(alfaCube.r,alfaCube.g,alfaCube.b,0);
			iTween.FadeTo(pct_cube,iTween.Hash("alpha",1,"delay",1.0f,"time",2,"easetype",iTween.EaseType.easeInOutQuad));
			iTween.RotateTo(pct_cube,iTween.Hash("z",120,"delay",1.0f,"time",2,"easetype",iTween.EaseType.easeInOutQuad));
		}
		if (GUI.Button(new Rect(0, 100, 200, 100), "START IMAGE")) 
		{
			WEB_Image = new WWW("http://narenji.ir/sites/default/files/images/pw/2528/2013/10/500x243xiphone-6-concept-narenji-20131011.jpg.pagespeed.ic.P2FgT2C51N.jpg");
			WEB_Image_Loading = true;
		}
		if (GUI.Button(new Rect(0, 200, 200, 100), "Create GameObject")) 
		{
			GameObject Primitive01=GameObject.CreatePrimitive(PrimitiveType.Plane);
			// The parent is set before placement: the plane and cube get world positions, the
			// others positions relative to Target.
			Primitive01.transform.parent=Target.transform;
			Primitive01.transform.position=new Vector3(0,0,0);

			GameObject Primitive02=GameObject.CreatePrimitive(PrimitiveType.Cube);
			Primitive02.transform.parent=Target.transform;
			Primitive02.transform.position=new Vector3(0,0,89);

			GameObject Primitive03=GameObject.CreatePrimitive(PrimitiveType.Sphere);
			Primitive03.transform.parent=Target.transform;
			Primitive03.transform.localPosition=new Vector3(0,1.5f,0);

			GameObject Primitive04=GameObject.CreatePrimitive(PrimitiveType.Capsule);
			Primitive04.transform.parent=Target.transform;
			Primitive04.transform.localPosition=new Vector3(2,1,0);

			GameObject Primitive05=GameObject.CreatePrimitive(PrimitiveType.Cylinder);
			Primitive05.transform.parent=Target.transform;
			Primitive05.transform.localPosition=new Vector3(-2,1,0);



		}
	}
}
