using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text that grows from font size 0 toward the height of its rect.
/// </summary>
public class ZoomIn : MonoBehaviour {
	private float targetFontSize;
	private float curFontSize;
	// Use this for initialization
	void Start () {
		targetFontSize = (int)GetComponent<RectTransform>().rect.height;
		GetComponent<Text> ().fontSize = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (curFontSize < targetFontSize) {
			// Each frame closes a tenth of the remaining gap, so the size approaches the target
			// and rounds to it at the end.
			curFontSize += (targetFontSize - curFontSize) / 10;
			GetComponent<Text> ().fontSize = (int) Mathf.Round (curFontSize);
		}
	}

	public void Go() {
		curFontSize = 0;
	}
}
