/*
 * Captures the screen to a PNG in persistent storage and hands it, with a store link, to the
 * Android share sheet. ShareScreenshot starts the TakeScreenShot coroutine. The coroutine hides
 * the ad banner, removes any old capture, waits for the frame to finish rendering, then reads and
 * encodes the pixels and writes the file. On a device it then calls Share, which builds an
 * ACTION_SEND intent wrapped in a chooser. The banner is shown again two seconds after the share
 * is launched.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using System.IO;

public class NativeShare : MonoBehaviour
{
    private bool isProcessing = false;
    string ScreenshotName = "screenshot.png";
    private string iosUrl = "https://itunes.apple.com/us/app/what-bread/id0000000000?ls=1&mt=8";
    private string googleplayUrl = "https://play.google.com/store/apps/details?id=com.example.WhatBread";

    IEnumerator TakeScreenShot()
    {
        AdsSystem.Instance.HideBanner();
        // The file name is fixed, so each capture replaces the previous one instead of piling up.
        if(File.Exists(Path.Combine(Application.persistentDataPath, ScreenshotName)))
        {
            File.Delete(Path.Combine(Application.persistentDataPath, ScreenshotName));
        }

        isProcessing = true;

        // ReadPixels must run after rendering completes for the frame, otherwise it can read a
        // partly drawn screen.
        yield return new WaitForEndOfFrame();

        // RGB24 drops alpha. The texture matches the screen size, so reading the full screen
        // rectangle at origin 0,0 fills it exactly.
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();

        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, ScreenshotName), dataToSave);
        Debug.Log(Path.Combine(Application.persistentDataPath, ScreenshotName));

        // Share goes through Android Java classes, so it runs only outside the editor.
        if (!Application.isEditor)
        {
            Share("Oh Golly Wow, #WhatBread! Download now! " + googleplayUrl, Path.Combine(Application.persistentDataPath, ScreenshotName), string.Empty, string.Empty);
        }
        
        isProcessing = false;
        // The banner stays hidden for two more seconds while the share sheet opens over the app.
        yield return new WaitForSeconds(2f);
        AdsSystem.Instance.ShowBanner();
    }

    public void ShareScreenshot()
    {
        StartCoroutine(TakeScreenShot());
    }

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject chooser = intentClass.CallStatic< AndroidJavaObject >("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", chooser);
    }

}
