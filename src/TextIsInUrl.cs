/*
 * Downloads text for a Txt object and hands it to ContinueCreatText, or calls
 * SetParentAndOthersOnError if the request fails. When f[42] or f[43] is nonzero, a number is
 * appended to the URL, and instances with the same id share that number.
 */
using UnityEngine;
using System.Collections;

public class TextIsInUrl : MonoBehaviour {

	private Txt txt;
	private bool error_no_internet_access;
	public bool id_set_flag;

	public int id = -1;
	public int random_id = 1;
	private bool can_find;

	// Use this for initialization
	void Start () {

	}

	public void ReadURL(Txt _txt){
		txt = _txt;
		id = (int)_txt.f[41];
		StartCoroutine (IEReadURL ());
	}

	IEnumerator IEReadURL()
	{
		//Randomフラグが0の時
		if((int)txt.f[42] == 0 && (int)txt.f[43] == 0)
		{
			WWW www_text = new WWW(txt.s[2]);
			yield return www_text;
			if (www_text.error == null)
			{
				txt.ContinueCreatText(www_text.text);
			}
			else
			{
				txt.SetParentAndOthersOnError();
				error_no_internet_access = true;
			}
		}
		else
		{
			TextIsInUrl[] tiiu = FindObjectsOfType<TextIsInUrl>();

			can_find = false;

			foreach(TextIsInUrl _tiiu in tiiu)
			{
				// Reuses the number from any instance with the same id that has already chosen
				// one.
				if(_tiiu.id == id && _tiiu.id_set_flag)
				{
					can_find = true;
					random_id = _tiiu.random_id;
				}
			}

			if(can_find)
			{
				WWW www_text = new WWW(txt.s[2] + random_id.ToString());

				yield return www_text;
				
				if (www_text.error == null)
				{
					txt.ContinueCreatText(www_text.text);
				}
				else
				{
					txt.SetParentAndOthersOnError();
				}
				id_set_flag = true;
			}
			else
			{
				id_set_flag = true;
				// The flag is set before the request so that later instances reuse this number;
				// Random.Range excludes the upper bound, so 1 and 5 give 1 to 4.
				random_id = UnityEngine.Random.Range((int)txt.f[42], (int)txt.f[43]);
				WWW www_text = new WWW(txt.s[2] + random_id.ToString());
				
				yield return www_text;
				
				if (www_text.error == null)
				{
					print("www_text.text: " + www_text.text + "  www: " + txt.s[2]+ random_id.ToString());

					txt.ContinueCreatText(www_text.text);
				}
				else
				{
					txt.SetParentAndOthersOnError();
					error_no_internet_access = true;
				}
			}
		}
	}

	void OnGUI()
	{
		if(error_no_internet_access)
		{
		}
	}
}
