/*
 * Saves media from the current content entry to the device: video is copied from the local cache,
 * while audio and slideshow images are downloaded from the server. The public entry points store
 * the entry indices in fields. Audio and slideshow requests then raise a flag that makes OnGUI
 * draw a confirmation popup, and its accept button starts the matching download coroutine. Each
 * download tries a list of file extensions in order, writes the first one that succeeds under
 * galleryPath and passes it to platform gallery hooks. SaveSuccessfullyFinished shows a success
 * overlay for three seconds and then resets the shared indices.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class DownloadToSaveOnGallery : MonoBehaviour {

	public Texture2D savedSuccesfullyTex;
	public Texture2D audioSavedSuccesfullyTex;
	public Texture2D savePermisionTex;
	public GUISkin minetia_skin;

	bool audioSavePermision = false;
	bool SlidShowSavePermision = false;
	bool savedSuccesfully = false;
	bool audioSavedSuccesfully = false;

	string CacheFolderPath;
	string path;
	string path2;
	string galleryPath;
	string AudioGalleryPath;
	PersistentScript1 ps1;
	ProgressBar PB;
	main1 m1;
	/// <summary>
	/// element and instantNum index into m1.w_s_obj. They are set by the public entry points, read
	/// again on every loop pass of the slideshow coroutine, and reset to 0 by
	/// SaveSuccessfullyFinished after its wait.
	/// </summary>
	int element;
	int instantNum;
	int SlidShowSize;

	/// <summary>
	/// Native iOS plugin function linked into the app binary through "__Internal"; it is called
	/// only on IPhonePlayer, from SaveVideoOnGallery.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "saveVideoToGallery")]
	private static extern bool saveVideoToGallery (string path);


	// Use this for initialization
	void Start () {
		CacheFolderPath = Path.Combine(Application.persistentDataPath, "CacheJasonContent");
		print ("llllllllllll: "+Application.platform);
		// Start needs a PersistentScript1 in the scene, because its mediaFolderName is used to
		// build galleryPath below.
		ps1 = FindObjectOfType<PersistentScript1>();
		PB = FindObjectOfType<ProgressBar>();
		// The event is subscribed through the type itself, and OnDestroy removes the handler so
		// the event keeps no reference to a destroyed component.
		ScreenshotManager.ImageFinishedSaving 		+= ImageAssetSaved;
		galleryPath = Application.persistentDataPath + "/" + ps1.mediaFolderName;
		if (!Directory.Exists(galleryPath)) {
			Directory.CreateDirectory(galleryPath);
		}
		if (Application.platform == RuntimePlatform.Android) {
			// Android also gets a second folder under the SD card root; successful audio saves are
			// written there too and registered with the media library.
			AudioGalleryPath = DownloadScheduler.getSdCardRoot() + "/" + ps1.mediaFolderName;
			if (!Directory.Exists(AudioGalleryPath)) {
				Directory.CreateDirectory(AudioGalleryPath);
			}
		}
	}

	void OnDestroy () {
		ScreenshotManager.ImageFinishedSaving -= ImageAssetSaved;
	}
	

	void OnGUI () {

		GUI.skin = minetia_skin;

		// While a permission flag is set, the popup is redrawn every frame and weHavePopUp stays
		// true. The two buttons have empty labels, so they act as invisible hit areas over
		// savePermisionTex: the left one accepts and the right one dismisses.
		if (audioSavePermision) {
			FindObjectOfType<Interface_1>().weHavePopUp = true;
			GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,686),"cc"), savePermisionTex);
			
			if (GUI.Button( ResizeGUI(new Rect(-580,-450,600,400),"cc"), "" )){
				StartCoroutine(ImpDownloadAndSaveAudioOnGallery());
				audioSavePermision = false;
				FindObjectOfType<Interface_1>().weHavePopUp = false;
			}
			if (GUI.Button( ResizeGUI(new Rect(720,-450,700,400),"cc"), "" )){
				audioSavePermision = false;
				FindObjectOfType<Interface_1>().weHavePopUp = false;
			}
		}
		else if (SlidShowSavePermision) {
			FindObjectOfType<Interface_1>().weHavePopUp = true;
			GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,686),"cc"), savePermisionTex);
			
			if (GUI.Button( ResizeGUI(new Rect(-580,-450,600,400),"cc"), "" )){
				StartCoroutine(ImpDownloadAndSaveSlidShowOnGallery());
				SlidShowSavePermision = false;
				FindObjectOfType<Interface_1>().weHavePopUp = false;
			}
			if (GUI.Button( ResizeGUI(new Rect(720,-450,700,400),"cc"), "" )){
				SlidShowSavePermision = false;
				FindObjectOfType<Interface_1>().weHavePopUp = false;
			}
		}


// The success overlays are checked apart from the popups, so an overlay can draw over a permission
// popup in the same frame.
if (savedSuccesfully) {
	GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,497),"cc"), savedSuccesfullyTex);
}
else if (audioSavedSuccesfully) {
	GUI.DrawTexture(ResizeGUI(new Rect(0,0,1131,497),"cc"), audioSavedSuccesfullyTex);
}


}







	public void DownloadAndSaveAudioOnGallery(int _element, int _instantNum) {
		element = _element;
		instantNum = _instantNum;

		// On iOS no flag is set, so this call shows no popup and starts no audio download.
		if (Application.platform == RuntimePlatform.IPhonePlayer ) {
			print ("IPhonePlayer");
		}
		else if (Application.platform == RuntimePlatform.Android) {
			print ("Android");
			audioSavePermision = true;
		}
		else {
			audioSavePermision = true;
			print ("Unity Editor");
		}
	}



	public void DownloadAndSaveSlidShowOnGallery(int _element, int _instantNum, int _SlidShowSize) {
		element = _element;
		instantNum = _instantNum;
		SlidShowSize = _SlidShowSize;
		// Both branches set the flag; only the printed text differs.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			print ("Android or iphone");
			SlidShowSavePermision = true;
		}
		else {
			SlidShowSavePermision = true;
			print ("Unity Editor");
		}
	}



	public void SaveVideoOnGallery (int _element, int _instantNum) {
		element = _element;
		instantNum = _instantNum;

		// main1 is found by a GameObject name built from current_name_tracker, and column 1 of the
		// entry is the cached video's base name.
		m1 = GameObject.Find("Main1_Container_"+FindObjectOfType<PersistentScript1>().current_name_tracker).GetComponent<main1>();

		string name = ps1.mediaNameForSaving + "_" + m1.w_s_obj[element][instantNum][1] + ".mp4";
		// Slashes and colons are replaced so the name stays a single file name with no directory
		// or drive separators.
		name = name.Replace("/", "_");
		name = name.Replace(":", "_");

		string path = galleryPath+"/"+name;

		// An existing copy in galleryPath is reused, since File.Copy without overwrite throws if
		// the target exists.
		if (File.Exists(path)) {
		}
		else {
			File.Copy(CacheFolderPath + "/" + m1.w_s_obj[element][instantNum][1] + ".mp4" , path);
		}

		// Only iOS and Android register the file with the gallery and show the success overlay; in
		// other environments the file is just copied.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			print ("IPhonePlayer");
			saveVideoToGallery(path);
			StartCoroutine(SaveSuccessfullyFinished("unknown"));
		}
		else if (Application.platform == RuntimePlatform.Android) {
			print ("Android");
			new AndroidJavaClass("ir.evlarix.syvanix.MainActivity").CallStatic<bool>("addVideoToGallery", path);
			StartCoroutine(SaveSuccessfullyFinished("unknown"));
		}
		else {
			print ("Unity Editor");
		}


	}
	
	
	
	IEnumerator ImpDownloadAndSaveAudioOnGallery() {
		print ("4444444444444444444444444444     4444444444444444444444444444     4444444444444444444444444444     Audio save begin");

		// DateTime.Now.ToString is formatted by culture and can contain '/' and ':', which are
		// replaced below.
		string name = ps1.mediaNameForSaving + "_" + System.DateTime.Now.ToString();
		name = name.Replace("/", "_");
		name = name.Replace(":", "_");
		
		m1 = GameObject.Find("Main1_Container_"+FindObjectOfType<PersistentScript1>().current_name_tracker).GetComponent<main1>();
		// Column 0 of the entry is the audio asset name. If this request reports an error, the
		// same URL is retried with .wav and then with .wave.
		WWW www_audio = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][0] +".mp3");
		
		// Setting the progress bar camera's depth to 10 draws it above the other cameras; a
		// successful save sets it back to -10.
		PB.gameObject.GetComponent<UnityEngine.Camera>().depth = 10f;
		PB.ShowNormalDownloadProgressBar(www_audio,"other");
		
		yield return www_audio;
		if (www_audio.error == null) {
			print ("save file");
			path = galleryPath + "/" + name + ".mp3";
			path2 = AudioGalleryPath + "/" + name + ".mp3";
			// Every successful download is written to galleryPath. On Android a second copy goes
			// to AudioGalleryPath and is registered with the media library.
			File.WriteAllBytes(path, www_audio.bytes);
			if (Application.platform == RuntimePlatform.Android) {
				File.WriteAllBytes(path2, www_audio.bytes);
				DownloadScheduler.addFileToMediaLibrary(path2);
			}
			PB.gameObject.GetComponent<UnityEngine.Camera>().depth = -10f;
			StartCoroutine(SaveSuccessfullyFinished("audio"));
		}
		else {
			WWW www_audio_wav = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][0] +".wav");
			
			PB.ShowNormalDownloadProgressBar(www_audio_wav,"other");
			
			yield return www_audio_wav;
			if (www_audio_wav.error == null) {
				print ("save file");
				path = galleryPath + "/" + name + ".wav";
				path2 = AudioGalleryPath + "/" + name + ".wav";
				File.WriteAllBytes(path, www_audio_wav.bytes);
				if (Application.platform == RuntimePlatform.Android) {
					File.WriteAllBytes(path2, www_audio_wav.bytes);
					DownloadScheduler.addFileToMediaLibrary(path2);
				}
				PB.gameObject.GetComponent<UnityEngine.Camera>().depth = -10f;
				StartCoroutine(SaveSuccessfullyFinished("audio"));
			}
			else {
				WWW www_audio_wave = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][0] +".wave");
				
				PB.ShowNormalDownloadProgressBar(www_audio_wave,"other");
				
				yield return www_audio_wave;
				if (www_audio_wave.error == null) {
					print ("save file");
					path = galleryPath + "/" + name + ".wave";
					path2 = AudioGalleryPath + "/" + name + ".wave";
					File.WriteAllBytes(path, www_audio_wave.bytes);
					if (Application.platform == RuntimePlatform.Android) {
						File.WriteAllBytes(path2, www_audio_wave.bytes);
						DownloadScheduler.addFileToMediaLibrary(path2);
					}
					PB.gameObject.GetComponent<UnityEngine.Camera>().depth = -10f;
					StartCoroutine(SaveSuccessfullyFinished("audio"));
				}
				else {
					print ("4444444444444444444444444444     4444444444444444444444444444     4444444444444444444444444444     Audio save does not exist on server");
					// All three extensions failed, so the error is shown through ShowErrore2 and
					// no success overlay starts.
					PB.ShowErrore2("main1_id");
				}
			}
		}
	}





	IEnumerator ImpDownloadAndSaveSlidShowOnGallery() {
		m1 = GameObject.Find("Main1_Container_"+FindObjectOfType<PersistentScript1>().current_name_tracker).GetComponent<main1>();
		// Slide URLs start at column 6 of the entry, so a SlidShowSize of 3 fetches columns 6, 7
		// and 8 one after another, because each download is awaited.
		for (int i = 0 ; i < SlidShowSize; i++) {

			// With int arguments, Random.Range(1,100) returns 1 to 99. The number is appended
			// because the timestamp text alone can repeat for slides saved within the same second.
			string name = ps1.mediaNameForSaving + "_" + System.DateTime.Now.ToString() + "_" + UnityEngine.Random.Range(1,100).ToString();
			name = name.Replace("/", "_");
			name = name.Replace(":", "_");

			WWW www_pct_jpg = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][6+i] +".jpg");

			PB.gameObject.GetComponent<UnityEngine.Camera>().depth = 10f;
			// The progress bar reports slide i+1 out of SlidShowSize.
			PB.ShowStandardMultiDownloadProgressBar(www_pct_jpg,SlidShowSize,(i+1),"other");

			yield return www_pct_jpg;
			if (www_pct_jpg.error == null) {
				print ("save file");
				path = galleryPath + "/" + name + ".jpg";
				File.WriteAllBytes(path, www_pct_jpg.bytes);
				// Besides the raw file, the bytes are passed to ScreenshotManager.SaveExisting,
				// which runs as its own coroutine and is not awaited by this loop.
				StartCoroutine(ScreenshotManager.SaveExisting(www_pct_jpg.bytes, name, ".jpg", galleryPath, true));
				// The success overlay starts only when the last slide succeeds; earlier slides
				// show nothing when they succeed.
				if (i == SlidShowSize - 1) {
					PB.gameObject.GetComponent<UnityEngine.Camera>().depth = -10f;
					StartCoroutine(SaveSuccessfullyFinished("unknown"));
				}
			}
			else {
				WWW www_pct_jpeg = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][6+i] +".jpeg");

				PB.ShowStandardMultiDownloadProgressBar(www_pct_jpeg,SlidShowSize,(i+1),"other");
				yield return www_pct_jpeg;
				if (www_pct_jpeg.error == null) {
					print ("save file");
					path = galleryPath + "/" + name + ".jpeg";
					File.WriteAllBytes(path, www_pct_jpeg.bytes);
					StartCoroutine(ScreenshotManager.SaveExisting(www_pct_jpeg.bytes, name, ".jpeg", galleryPath, true));
					if (i == SlidShowSize - 1) {
						PB.gameObject.GetComponent<UnityEngine.Camera>().depth = -10f;
						StartCoroutine(SaveSuccessfullyFinished("unknown"));
					}
				}
				else {
					WWW www_pct_png = new WWW("http://" + ps1.domain + "/asset/" + ps1.serverAccessKey + "/" + m1.w_s_obj[element][instantNum][6+i] +".png");

					PB.ShowStandardMultiDownloadProgressBar(www_pct_png,SlidShowSize,(i+1),"other");
					yield return www_pct_png;
					if (www_pct_png.error == null) {
						print ("save file");
						path = galleryPath + "/" + name + ".png";
						File.WriteAllBytes(path, www_pct_png.bytes);
						StartCoroutine(ScreenshotManager.SaveExisting(www_pct_png.bytes, name, ".png", galleryPath, true));
						if (i == SlidShowSize - 1) {
							PB.gameObject.GetComponent<UnityEngine.Camera>().depth = -10f;
							StartCoroutine(SaveSuccessfullyFinished("unknown"));
						}
					}
					else {
						// A slide that fails in all three formats shows the error, and the loop
						// goes on with the next slide.
						PB.ShowErrore2("main1_id");
					}
				}
			}
		}
	}








	/// <summary>
	/// type picks the overlay: "unknown" for video and slideshow, "audio" for audio. Any other
	/// value sets no overlay but still sets weHavePopUp for three seconds.
	/// </summary>
	IEnumerator SaveSuccessfullyFinished(string type = "unknown") {
		if (type == "unknown") {
		savedSuccesfully = true;	
		}
		else if (type == "audio") {
			audioSavedSuccesfully = true;
		}
		FindObjectOfType<Interface_1>().weHavePopUp = true;
		yield return new WaitForSeconds(3);
		// After the three-second wait the shared indices are cleared, so later reads see entry 0
		// until a new request sets them.
		element = 0;
		instantNum = 0;
		SlidShowSize = 0;
		if (type == "unknown") {
			savedSuccesfully = false;
		}
		else if (type == "audio") {
			audioSavedSuccesfully = false;
		}
		
		FindObjectOfType<Interface_1>().weHavePopUp = false;
	}


	/// <summary>
	/// Handler for ScreenshotManager.ImageFinishedSaving; it only logs.
	/// </summary>
	void ImageAssetSaved (string path) {
		Debug.Log(" finished Picture saving On Gallery ");
	}




	/// <summary>
	/// Scales a rect from a reference layout to the screen: portrait uses Screen.width/2560 and
	/// landscape uses Screen.height/1600, applied to size and offset alike. _type anchors the
	/// result to an edge, a corner or the centre, and centred axes halve the offset. Example: on a
	/// 1280x800 landscape screen the factor is 0.5, so Rect(0,0,1131,686) with "cc" becomes 565.5
	/// by 343 at x 640-282.75=357.25 and y 400-171.5=228.5. An unrecognised _type returns an
	/// all-zero rect.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect, string _type)
	{
		float 
		FACTOR_W,
		FACTOR_H,
		CHANGE_X,
		CHANGE_Y;
		
		Rect rect = new Rect(0f,0f,0f,0f);
		
		if (Screen.width <= Screen.height) {
			FACTOR_W = (Screen.width * _rect.width) / 2560f;
			FACTOR_H = (Screen.width * _rect.height) / 2560f;
			CHANGE_X = (Screen.width * _rect.x) / 2560f;
			CHANGE_Y = (Screen.width * _rect.y) / 2560f;
		}
		else {
			FACTOR_W = (Screen.height * _rect.width) / 1600f;
			FACTOR_H = (Screen.height * _rect.height) / 1600f;
			CHANGE_X = (Screen.height * _rect.x) / 1600f;
			CHANGE_Y = (Screen.height * _rect.y) / 1600f;
		}
		
		
		if (_type == "lt" || _type == "tl") {
			rect = new Rect(0f + CHANGE_X, 0f + CHANGE_Y, FACTOR_W, FACTOR_H);
		}
		else if (_type == "lb" || _type == "bl") {
			// Bottom anchors measure CHANGE_Y up from the bottom edge and subtract the height, so
			// the rect sits above that point.
			rect = new Rect(0f + CHANGE_X, Screen.height - CHANGE_Y - FACTOR_H, FACTOR_W, FACTOR_H);
		}
		else if (_type == "rt" || _type == "tr") {
			rect = new Rect(Screen.width - CHANGE_X - FACTOR_W, 0f + CHANGE_Y, FACTOR_W, FACTOR_H);
		}
		else if (_type == "rb" || _type == "br") {
			rect = new Rect(Screen.width - CHANGE_X - FACTOR_W, Screen.height - CHANGE_Y - FACTOR_H, FACTOR_W, FACTOR_H);
		}
		else if (_type == "cb" || _type == "bc") {
			rect = new Rect((Screen.width / 2) - (CHANGE_X / 2f) - (FACTOR_W / 2f), Screen.height - CHANGE_Y - FACTOR_H, FACTOR_W, FACTOR_H);
		}
		else if (_type == "cc") {
			// Example: Rect(-580,-450,600,400) at factor 0.5 on 1280x800 gives CHANGE_X -290 and a
			// width of 300, so x = 640 + 145 - 150 = 635. Negative offsets move a centred rect
			// right or down.
			rect = new Rect((Screen.width / 2) - (CHANGE_X / 2f) - (FACTOR_W / 2f), (Screen.height / 2) - (CHANGE_Y / 2f) - (FACTOR_H / 2f), FACTOR_W, FACTOR_H);
		}
		else if (_type == "ct" || _type == "tc") {
			rect = new Rect((Screen.width / 2) - (CHANGE_X / 2f) - (FACTOR_W / 2f), 0f + CHANGE_Y, FACTOR_W, FACTOR_H);
		}
		else if (_type == "lc" || _type == "cl") {
			rect = new Rect(0f + CHANGE_X, (Screen.height / 2) - (CHANGE_Y / 2f) - (FACTOR_H / 2f), FACTOR_W, FACTOR_H);
		}
		else if (_type == "rc" || _type == "cr") {
			rect = new Rect(Screen.width - CHANGE_X - FACTOR_W, (Screen.height / 2) - (CHANGE_Y / 2f) - (FACTOR_H / 2f), FACTOR_W, FACTOR_H);
		}
		else if (_type == "free") {
			rect = new Rect(CHANGE_X, CHANGE_Y, FACTOR_W, FACTOR_H);
		}
		
		return rect;
	}




}
