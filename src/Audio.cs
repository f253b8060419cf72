/*
 * Creates one AudioSource per container number, with its behaviour chosen by a float list. It does
 * nothing when a GameObject named audio_container_ plus num already exists. Otherwise, f[2] near
 * zero just plays the sound. Any other f[2] also turns on Interface_1's audio GUI and attaches a
 * GUITimebarController that shares the source and num.
 */
using UnityEngine;
using System.Collections.Generic;



public class Audio {

	private AudioSource ad;
	private GameObject audio_containre;
	public GameObject MAIN_PARENT;

	public int num = 0;
	public float X;
	public float Y;
	public float Z;
	public float W;
	public float H;

	private int z;
	private bool is_current;

	private List<string> s = new List<string>();
	private List<float> f = new List<float>();
	private List<int> iii = new List<int>();



	//------------------------------
	public Audio(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, AudioClip _ac, float[] _f, string[] _s, int[] _i, GameObject _parent, bool _is_current){
		
		num = _num;
		X =_X;
		Y =_Y;
		Z =_Z;
		W =_W;
		H =_H;
		z =_z+1;
		s.AddRange(_s);
		f.AddRange(_f);
		iii.AddRange(_i);
		MAIN_PARENT = _parent;
		is_current = _is_current;


		// f needs at least four values; with fewer, the index reads below throw.
		if(GameObject.Find("audio_container_"+num) == null){
			if((f[2]>-0.5f)&&(f[2]<0.5f)){
				audio_containre = new GameObject("audio_container_" + num);
				ad = audio_containre.AddComponent<AudioSource>();
				ad.GetComponent<AudioSource>().clip = _ac;
				ad.volume = 1f;
				ad.rolloffMode = AudioRolloffMode.Linear;
				ad.maxDistance = 30000f;
				// Play with a ulong argument delays the start by that many samples, so a 44100 Hz
				// clip with f[3] = 2 starts after 88200 samples.
				ad.Play((ulong)(ad.GetComponent<AudioSource>().clip.frequency*f[3]));
				if((f[1]>0.5f)&&(f[1]<1.5f)){
					ad.loop = true;
				}
				else{
					ad.loop = false;
				}
			}
			else{
				GameObject.FindObjectOfType<Interface_1>().audio_gui_is_enable = true;

				audio_containre = new GameObject("audio_container_" + num);
				ad = audio_containre.AddComponent<AudioSource>();
				ad.GetComponent<AudioSource>().clip = _ac;
				ad.volume = 1f;
				ad.rolloffMode = AudioRolloffMode.Linear;
				ad.maxDistance = 30000f;


				GUITimebarController GUITimebarController_script_instance = audio_containre.AddComponent<GUITimebarController>();
				GUITimebarController_script_instance.ad = ad;
				GUITimebarController_script_instance.num = num;

				// An f[0] near 1 (strictly between 0.5 and 1.5) autoplays; otherwise the source
				// stays stopped and play_flag makes the timebar show the play icon.
				if((f[0]>0.5f)&&(f[0]<1.5f)){
					ad.Play((ulong)(ad.GetComponent<AudioSource>().clip.frequency*f[3]));
					GUITimebarController_script_instance.play_flag = true;
				}
				else{
					ad.Stop();
					GUITimebarController_script_instance.play_flag = false;
				}



				if((f[1]>0.5f)&&(f[1]<1.5f)){
					ad.loop = true;
				}
				else{
					ad.loop = false;
				}
			}
		}

	}
	//------------------------------
}
