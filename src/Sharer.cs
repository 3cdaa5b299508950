/*
 * Captures a square from the middle of the screen as a PNG and passes it with a title and text to
 * the Android share plugin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using StuckPixel;

public class Sharer : MonoBehaviour {
    
	void Start () {
    }
    
	void Update () {
    }

    public void Share(RectTransform rt, string title, string text) {
        StartCoroutine(ShareProceed(rt, title, text));
    }

    public IEnumerator ShareProceed(RectTransform rt, string title, string text) {
        // Waits until the frame has finished rendering so ReadPixels reads the image that was just
        // activated.
        yield return new WaitForEndOfFrame();

        int height = (int)rt.rect.height;
        var tex = new Texture2D(height, height, TextureFormat.RGB24, false);
        // The square's side is the rect height and it is centered on the screen: on 1080 by 1920
        // with height 800 it starts at (140, 560). It lines up with rt only when rt is centered
        // and its rect units are pixels.
        tex.ReadPixels(new Rect(Screen.width / 2 - height / 2, Screen.height / 2 - height / 2, height, height), 0, 0);

        // Hidden right after the read, so the share image shows only for the captured frame.
        rt.gameObject.SetActive(false);
        tex.Apply();
        
        byte[] bytes = tex.EncodeToPNG();

        // The texture is destroyed once encoded; only the byte array is passed on.
        UnityEngine.Object.Destroy(tex);
        
        StuckPixel.SPAndroidShare.ShareByteArray(bytes, title, text,false);
    }
}
