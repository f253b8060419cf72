/*
 * Plays a clip on a new object named sound_ plus num and stops it after a fixed time.
 */
using UnityEngine;



public class sound_test_bench: MonoBehaviour {
	
	public AudioSource ad;
	public AudioClip ac;
	public int num;
	private WWW www;
	private GameObject obj;

	
	/// <summary>
	/// f[0] is the start delay in seconds, converted to samples below, and f[1] is how long to wait
	/// before stopping.
	/// </summary>
	private float[] f = new float[]{0.1f,7.0f};
	
	
	//--------------------------------------------------
	void Start () {

		obj = new GameObject();
		obj.name = "sound_" + num;
		ad = obj.AddComponent<AudioSource>();
		ad.GetComponent<AudioSource>().clip = ac;
		ad.volume = 1f;
		ad.rolloffMode = AudioRolloffMode.Linear;
		ad.maxDistance = 10000f;
		ad.Play((ulong)(ac.frequency*f[0]));

		// A 0-to-0 tween changes nothing and serves as a timer: after f[1] = 7 s its oncomplete
		// calls MovingFinished, which stops the source.
		iTween.ValueTo(obj, iTween.Hash("from", 0, "to", 0, "time", f[1],"onupdatetarget",gameObject, "onupdate", "tweenOnUpdateCallBack", "oncomplete", "MovingFinished","oncompletetarget",gameObject));

	}
	//--------------------------------------------------
	void MovingFinished(){
		MonoBehaviour.print("ttt");
		ad.Stop();
	}
	//--------------------------------------------------
	void tweenOnUpdateCallBack(int newValue){
		MonoBehaviour.print("dsffsdfdsfdsfdsf");
	}
	//--------------------------------------------------
	void Update(){
	}
	//--------------------------------------------------

}
