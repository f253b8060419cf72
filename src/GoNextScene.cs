/*
 * Runs the app's opening screens and hands off to the main scene once cached content is in place.
 * Start reads a saved permission flag and the Android API level. OnGUI then draws one of three
 * pages chosen by splashCount: 0 is a splash, 1 asks for storage and camera permissions, and 2 is
 * shown when they were refused. The timing coroutines and OnApplicationFocus move splashCount
 * between those pages, and each path that ends in a grant leads to FENNERENCopy. That coroutine
 * copies the content for the platform, polls the cache folder until enough files exist and then
 * loads main_test_1. Below API 23 the pages are skipped and the copy starts at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.ComponentModel;

public class GoNextScene : MonoBehaviour 
{
    public Texture2D splash, backpxl, bg4, permision_text, no_permision_text, next_btn, exit, perSet_btn, logo;
    public GUISkin minetia_skin;
    public int x_btn, y_btn, x1, y1, x2, y2, x3, y3, x4, y4, x_btn_5, y_btn_5, x_btn_7, y_btn_7;
    public int x5, y5, x6, y6, x7, y7, x8, y8, x_per_btn, y_per_btn, x_ok_btn, y_ok_btn;
    //------------------------------
    public int offline_file_number_b;
    //------------------------------
    AndroidJavaClass pluginClass;
    AndroidJavaClass playerClass;
    AndroidJavaObject CurrentActivity;
    
    AndroidRuntimePermissions.Permission[] result;
    AndroidRuntimePermissions.Permission[] result2;
    public bool notAnyPermission;
    /// <summary>
    /// One-shot guards. OnGUI runs several times per frame (at least layout and repaint events), so
    /// without them each pass would start another FENNERENCopy. copyState covers the splash and
    /// pre-23 paths, and copyState2 covers the permission button.
    /// </summary>
    bool copyState = true, copyState2 = true;
    /// <summary>
    /// Page shown while sdkAndroidVer is 23 or more: 0 splash, 1 permission request, 2 permissions
    /// refused.
    /// </summary>
    public int splashCount;
    /// <summary>
    /// Android API level parsed in Start; it is 0 when parsing fails, which takes the pre-23 path
    /// in OnGUI.
    /// </summary>
    public int sdkAndroidVer;
    /// <summary>
    /// True once both permissions are known granted, either from PlayerPrefs at start or from a
    /// later check. It makes the splash start the copy instead of moving on to the request page.
    /// </summary>
    bool AllPermission;

    /// <summary>
    /// Restores the permission flag and reads the API level. It takes the three characters after
    /// the first '-' of the OS string, so a string such as "... API-26 (...)" gives "26 ", which
    /// int.TryParse accepts with its trailing space. If no number is found, sdkAndroidVer becomes
    /// 0.
    /// </summary>
    void Start()
    {         
        // The flag is written as "Yes" once both permissions are seen granted, so later launches
        // skip the request pages.
        if (PlayerPrefs.GetString("AllPermission") == "Yes")
        {
            AllPermission = true;
        }

        //=========================
        int.TryParse(SystemInfo.operatingSystem.Substring(SystemInfo.operatingSystem.IndexOf("-") + 1, 3), out sdkAndroidVer);
        //=========================
    }

    // Back from the phone's settings: permissions granted there take the app on as a grant on the permission page does.
    void OnApplicationFocus(bool focus)
    {
        // Only the refused page reacts: when the app regains focus there, both permissions are
        // checked again.
        if (focus && splashCount == 2)
        {
            result2 = AndroidRuntimePermissions.CheckPermissions("android.permission.WRITE_EXTERNAL_STORAGE", "android.permission.CAMERA");
            if (result2[0] == AndroidRuntimePermissions.Permission.Granted && result2[1] == AndroidRuntimePermissions.Permission.Granted)
            {
                PlayerPrefs.SetString("AllPermission", "Yes");
                PlayerPrefs.Save();

                AllPermission = true;
                // Back to 0 with AllPermission set, so the next OnGUI pass takes the splash branch
                // that starts the copy through copyState.
                splashCount = 0;
            }
        }
    }


    void OnGUI() 
    {
        // A lower depth draws above other OnGUI scripts, keeping these full-screen pages on top.
        GUI.depth = -20;
        GUI.skin = minetia_skin;

        #region version>=23
        if (sdkAndroidVer >= 23)
        {
            #region splashCount= 0

            // Without a stored grant, the splash leads to the request page once
            // WaitForChangeSplash's two real-time seconds pass.
            if (splashCount == 0 && !AllPermission)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backpxl);
                // 898x914 design units centred with "cc" and zero offset, scaled by ResizeGUI to
                // the screen's short side.
                GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 898, 914), "cc"), splash);

                StartCoroutine(WaitForChangeSplash(2.0f));
            }
            // With a stored grant, the splash stays up while the copy runs; FENNERENCopy ends by
            // loading the next scene.
            if (splashCount == 0 && AllPermission)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backpxl);
                GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 898, 914), "cc"), splash);

                if (copyState)
                {
                    copyState = false;
                    StartCoroutine(FENNERENCopy());
                }
            }
            #endregion

            #region splashCount= 1
            if (splashCount == 1)//=>درخواست مجوزها
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg4);
                // Placed with "cc": a y of -400 puts the texture below centre, by 200 scaled
                // units, because ResizeGUI halves centred offsets.
                GUI.DrawTexture(ResizeGUI(new Rect(x5, -400, 500, 134), "cc"), next_btn);
                GUI.DrawTexture(ResizeGUI(new Rect(x6, y6, 1600, 378), "cc"), permision_text);

                // An empty-label button is an invisible hit area. When x_btn_7 equals x5 it shares
                // next_btn's width and centre, and its 235 height extends past the 134-high
                // texture on both sides, since "cc" centres each rect.
                if (GUI.Button(ResizeGUI(new Rect(x_btn_7, -400, 500, 235), "cc"), string.Empty))
                {
                    // Indexes 0 and 1 are read in the order the names are passed: storage, then
                    // camera.
                    result = AndroidRuntimePermissions.RequestPermissions("android.permission.WRITE_EXTERNAL_STORAGE", "android.permission.CAMERA");
                    // Both must be granted; copyState2 keeps a repeated tap from starting a second
                    // copy.
                    if (result[0] == AndroidRuntimePermissions.Permission.Granted && result[1] == AndroidRuntimePermissions.Permission.Granted && copyState2)
                   {
                        PlayerPrefs.SetString("AllPermission", "Yes");
                        PlayerPrefs.Save();

                        copyState2 = false;
                        StartCoroutine(FENNERENCopy());
                    }
                   else if (copyState2)
                   {
                       // Any refusal shows page 2 after half a second of real time.
                       StartCoroutine(WaitForChangeSplash2(0.5f));
                   }
                }
            }
            #endregion

            #region splashCount= 2
            if (splashCount == 2)//=>عدم صدور مجوزها
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg4);

                // With "cc", which subtracts half the scaled x offset, x 800 puts the exit texture
                // left of centre and -800 puts perSet_btn right of it.
                GUI.DrawTexture(ResizeGUI(new Rect(800, -400, 500, 135), "cc"), exit);
                GUI.DrawTexture(ResizeGUI(new Rect(-800, -400, 500, 134), "cc"), perSet_btn);
                GUI.DrawTexture(ResizeGUI(new Rect(x8, y8, 1600, 383), "cc"), no_permision_text);

                // Hit area over perSet_btn. Its vertical offset comes from y_per_btn, while the
                // texture uses -400.
                if (GUI.Button(ResizeGUI(new Rect(-800, y_per_btn, 500, 235), "cc"), string.Empty))
                {

                    try
                    {
                        #region SetPermission
                        // Opens this app's details page in the system settings; on return,
                        // OnApplicationFocus rechecks the grants. Each Java proxy sits in a using
                        // block, so it is disposed once the intent has been sent.
                        using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        {
                            using (var currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                var mPackageName = currentActivity.Call<string>("getPackageName");
                                using (var uriClass = new AndroidJavaClass("android.net.Uri"))
                                {
                                    // fromParts("package", name, null) builds a package: URI that
                                    // names this app to the settings action.
                                    using (var uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", mPackageName, null))
                                    {
                                        using (var intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject))
                                        {
                                            intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                                            intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000);
                                            currentActivity.Call("startActivity", intentObject);
                                        }
                                      }
                                }
                            }
                        }
                      #endregion
                    }
                    catch (Exception ex)
                    {
                        // Failures are only logged, so the page stays usable.
                        Debug.LogException(ex);
                    }
                }
                
                // Same rect as the exit texture but 235 high, centred on it.
                if (GUI.Button(ResizeGUI(new Rect(800, -400, 500, 235), "cc"), string.Empty))
                {
                    print("********** Application Quit **********");
                    Application.Quit();
                }
            }
            #endregion
        }
        #endregion

        #region version<23
        else if (sdkAndroidVer < 23)
        {
            // Android below API 23 grants permissions at install, so the splash goes straight to
            // the copy. This branch also runs when sdkAndroidVer could not be parsed and is 0.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backpxl);
            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 898, 914), "cc"), splash);
            if (copyState)
            {
                copyState = false;
                StartCoroutine(FENNERENCopy());
            }
        }
        #endregion

    }

    /// <summary>
    /// Copies the bundled content into persistent storage, then waits for it before leaving the
    /// scene. The first pause uses scaled time; the later ones use real time through Wait.
    /// </summary>
    public IEnumerator FENNERENCopy()
    {
        //------------------------------------------------------
        yield return new WaitForSeconds(0.5f);

        print("Copy");
        // iOS and every other platform, the editor included, use the managed copier; Android calls
        // a Java static method instead.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            print("IPhonePlayer");
            CopyCacheStreamingAssetsFiles.CopyCaches();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            print("Android 0");
            print("Android 1");

            // Attaches this thread to the JVM before the Java calls below.
            AndroidJNI.AttachCurrentThread();

            AndroidJavaClass pluginClass = new AndroidJavaClass("ir.evlarix.syvanix.MainActivity");
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject CurrentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            // The current activity is stored in the plugin class's static mContext before
            // copyToooCache runs.
            pluginClass.SetStatic<AndroidJavaObject>("mContext", CurrentActivity);

            print("Android 2");

            print("pluginClass: " + pluginClass);

            string psPath = Application.persistentDataPath;
            print("psPath: " + psPath);

            print("pluginClass.ToString(): " + pluginClass.ToString());

            object[] args = new object[1];
            args[0] = psPath;
            // The destination is persistentDataPath, the same root whose CacheJasonContent folder
            // is polled below.
            pluginClass.CallStatic<bool>("copyToooCache", args);

            print("Android 3");
        }
        else
        {
            print("Unity Editor");
            CopyCacheStreamingAssetsFiles.CopyCaches();
        }

        bool fileSaved = true;
        // Polls every half second of real time until the cache folder holds at least
        // offline_file_number_b files. If it never does, the loop keeps polling and the scene
        // never changes.
        while (fileSaved)
        {
            // Creating the folder first keeps Directory.GetFiles from throwing while the copy has
            // not yet made it.
            if (!Directory.Exists(Application.persistentDataPath + "/CacheJasonContent"))
            {
                Directory.CreateDirectory(Application.persistentDataPath + "/CacheJasonContent");
            }
            string[] s_b = Directory.GetFiles(Application.persistentDataPath + "/CacheJasonContent");
            // Only top-level files count. With offline_file_number_b at 12 and 12 or more files,
            // the loop waits another half second and starts loading; with 11 it waits and counts
            // again.
            if (s_b.Length >= offline_file_number_b)
            {
                print("offline_file_number_b: " + offline_file_number_b);
                yield return StartCoroutine(Wait(0.5f));                

                fileSaved = false;
                // The scene is loaded by name in the background, and the loop ends because
                // fileSaved is now false.
                Application.LoadLevelAsync("main_test_1");
            }
            else
            {
                print("wait 0.5 secon");
                yield return StartCoroutine(Wait(0.5f));
            }
        }
        //------------------------------------------------------
        yield return null;
    }

    /// <summary>
    /// Pauses by real time, so Time.timeScale neither stretches nor stops it.
    /// </summary>
    public IEnumerator Wait(float delay)
    {
        float pauseTarget = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseTarget) yield return null;
    }

    public IEnumerator WaitForChangeSplash(float delay)
    {
        float pauseTarget = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseTarget)
            yield return null;

        // Moves only from the splash, so a run that ends after the state has already changed
        // leaves it alone.
        if (splashCount == 0) splashCount = 1;
    }

    public IEnumerator WaitForChangeSplash2(float delay)
    {
        float pauseTarget = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseTarget)
            yield return null;

        // Unlike WaitForChangeSplash, this sets page 2 whatever the state is when the delay ends.
        splashCount = 2;
    }

    #region reSize GUI
    /// <summary>
    /// Maps a rect in design units to screen pixels. The short side spans 2560 units in portrait or
    /// square and 1600 in landscape, and _type picks the anchor corner, edge or centre. Example: a
    /// 1080x1920 screen scales by 1080/2560 = 0.421875, so (0, 0, 898, 914) with "cc" becomes about
    /// 378.8 x 385.6 at (350.6, 767.2).
    /// </summary>
    public static Rect ResizeGUI(Rect _rect, string _type)
        {
        float rectWidth, rectHeight, rectX, rectY;
        Rect R = new Rect(0, 0, 0, 0);
        if (Screen.width <= Screen.height)
        {
            rectWidth = (Screen.width * _rect.width) / 2560;
            rectHeight = (Screen.width * _rect.height) / 2560;
            rectX = (Screen.width * _rect.x) / 2560;
            rectY = (Screen.width * _rect.y) / 2560;
        }
        else
        {
            rectWidth = (Screen.height * _rect.width) / 1600;
            rectHeight = (Screen.height * _rect.height) / 1600;
            rectX = (Screen.height * _rect.x) / 1600;
            rectY = (Screen.height * _rect.y) / 1600;
        }

        // Edge and corner anchors measure x and y inward from their edge at the full scaled
        // offset.
        if (_type == "lt" || _type == "tl")
        {
            return new Rect(0 + rectX, 0 + rectY, rectWidth , rectHeight);
        }
        else if (_type == "lb" || _type == "bl")
        {
            return new Rect(0 + rectX, Screen.height - rectY - rectHeight, rectWidth, rectHeight);
        }
        else if (_type == "rt" || _type == "tr")
        {
            return new Rect(Screen.width - rectX - rectWidth, 0 + rectY, rectWidth, rectHeight);
        }
        else if (_type == "rb" || _type == "br")
        {
            return new Rect(Screen.width - rectX - rectWidth, Screen.height - rectY - rectHeight, rectWidth, rectHeight);
        }
        else if (_type == "cb" || _type == "bc")
        {
            // Centred anchors apply only half the scaled offset on the centred axis, and a
            // positive value moves the rect left or up.
            return new Rect((Screen.width / 2) - (rectX / 2) - (rectWidth / 2), Screen.height - rectY - rectHeight, rectWidth, rectHeight);
        }
        else if (_type == "cc")
        {
            return new Rect((Screen.width / 2) - (rectX / 2) - (rectWidth / 2), (Screen.height / 2) - (rectY / 2) - (rectHeight / 2), rectWidth, rectHeight);
        }
        else if (_type == "ct" || _type == "tc")
        {
            return new Rect((Screen.width / 2) - (rectX / 2) - (rectWidth / 2), 0 + rectY, rectWidth, rectHeight);
        }
        else if (_type == "lc" || _type == "cl")
        {
            return new Rect(0 + rectX, Screen.height / 2 - rectY / 2 - rectHeight / 2, rectWidth, rectHeight);
        }

        else if (_type == "rc" || _type == "cr")
        {
            return new Rect(Screen.width - rectX - rectWidth, Screen.height / 2 - rectY / 2 - rectHeight / 2, rectWidth, rectHeight);
        }
        else if (_type == "free")
        {
            return new Rect(rectX, rectY, rectWidth, rectHeight);
        }
        // An unrecognised or null _type gives a zero-size rect at the origin.
        return R;
    } 
    #endregion
}
