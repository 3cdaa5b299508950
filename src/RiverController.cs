/*
 * After setLava, lowers cl by 0.01 per frame from 1 to 0, so the river tints from white toward
 * (0.1, 0.7, 0). Reset restores white and stops the fade.
 */
using UnityEngine;

public class RiverController : MonoBehaviour {
	private SpriteRenderer sr;
	private float cl = 1.0f;
	private bool settedLava = false;
	private float to = 1.0f;
	// Use this for initialization
	void Awake () {
		sr = GetComponent<SpriteRenderer> ();
		Reset ();
	}

	public void setLava() {
		to = 0;
		cl = 1.0f;
		settedLava = false;
	}

	public void Reset() {
		cl = 1.0f;
		to = 1.0f;
		if (sr == null) {
			sr = GetComponent<SpriteRenderer> ();
		}
		sr.color = Color.white;
		settedLava = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (sr == null) {
			sr = GetComponent<SpriteRenderer> ();
		}
		// Once cl reaches to, settedLava latches and the fade stops until setLava or Reset clears
		// it.
		if (!settedLava && cl > to) {
			cl -= 0.01f;
			sr.color = new Color (cl * 0.9f + 0.1f, 0.7f + cl * 0.3f, cl);
		} else {
			settedLava = true;
		}
	}
}
