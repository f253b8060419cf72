/*
 * Makes its GameObject a web link. While enabled, it listens to EasyTouch events, and a touch
 * lifting over this object passes url to the scene's Html_test2 and sets its show_html.
 */
using UnityEngine;

	public class FullWebButtonTouched : MonoBehaviour {
		public string url;
		

		void OnEnable(){



			EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(On_TouchStart);
			EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler(On_TouchDown);
			EasyTouch.On_TouchUp += new EasyTouch.TouchUpHandler(On_TouchUp);
		}


		void OnDisable(){
			UnsubscribeEvent();
		}

		void OnDestroy(){
			UnsubscribeEvent();
		}

		/// <summary>
		/// Removing a fresh delegate for the same method and instance detaches the handler added in
		/// OnEnable. Removing an absent one does nothing, so calling this twice is harmless.
		/// </summary>
		void UnsubscribeEvent(){
			EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(On_TouchStart);
			EasyTouch.On_TouchDown -= new EasyTouch.TouchDownHandler(On_TouchDown);
			EasyTouch.On_TouchUp -= new EasyTouch.TouchUpHandler(On_TouchUp);
		}

		public void On_TouchStart(Gesture gesture){
		}
		
		public void On_TouchDown(Gesture gesture){
		}
		
		public void On_TouchUp(Gesture gesture){
			if( gesture.pickObject == gameObject ){
				FindObjectOfType<Html_test2>().url = url;
				FindObjectOfType<Html_test2>().show_html = true;
			}
		}


	}
