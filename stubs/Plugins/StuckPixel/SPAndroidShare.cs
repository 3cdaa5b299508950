// Stand-in for the Android share-sheet plug-in (a device service, not rebuilt): the picture is written
// to share.png in the working folder and the share is logged.
using System.IO;
using UnityEngine;

namespace StuckPixel {
	public static class SPAndroidShare {
		public static void ShareByteArray(byte[] bytes, string title, string text, bool chooser) {
			File.WriteAllBytes("share.png", bytes);
			Debug.Log("Share: " + title + " | " + text + " | share.png, " + bytes.Length + " bytes");
		}
	}
}
