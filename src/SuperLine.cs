/*
 * Draws a progress bar: setProgress sets the top image's fill, and reaching full progress pops the
 * bar to scale 1.3, which shrinks by 0.02 per frame back to 1. A blink marker slides 2 units per
 * frame and wraps at the bottom bar's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperLine : MonoBehaviour {
	public GameObject bottom;
	public GameObject top;
	public RectTransform blink;
	private float width;
	private float progress = 0.0f;
	private float bpos; 
	private float step;
	private float rstep = 2;
	private float scale = 1.0f;
	private bool fired = false;
	// Use this for initialization
	private void Start() {
		width = bottom.GetComponent<RectTransform>().rect.width;
		bpos = 0;
		step = rstep;
	}
	
	// Update is called once per frame
	private void Update() {
		if (scale > 1.0f) {
			fired = true;
			scale -= 0.02f;
			transform.GetComponent<RectTransform> ().localScale = new Vector3 (scale, scale, scale);
		}
		if (bpos >= width) {
			bpos = 0;
		}
		bpos += step;
		blink.anchoredPosition = new Vector2(bpos, 0);
	}

	public void setProgress(float p) {
		progress = p;
		top.GetComponent<Image> ().fillAmount = p;
		// Update sets fired during the pop, so pops cannot repeat until Fire clears it.
		if (progress >= 1 && !fired) {
			scale = 1.3f;
		}
	}

	public void Fire() {
		fired = false;
	}
}
