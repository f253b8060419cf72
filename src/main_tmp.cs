/*
 * At startup, reads the whole jsn.txt file from the application's data folder and prints its text
 * to the log.
 */
using UnityEngine;
using System.IO;



public class main_tmp:MonoBehaviour {
	//--------------------------------------------------
	void Start () {
		read_jason();
	}
	//--------------------------------------------------
	public void read_jason(){
		
		string s;
		StreamReader sr = new StreamReader( Application.dataPath + "/jsn.txt");
		s = sr.ReadToEnd();
		sr.Close();
		MonoBehaviour.print(s);



	}
	//--------------------------------------------------
	void Update(){
	}
	//--------------------------------------------------
}
