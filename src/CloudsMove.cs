/*
 * Hides a cloud sprite until MakeDark shows it. It then drifts the cloud between random points,
 * each reached in about 300 frames, and raises alpha by 0.001 per frame up to the requested level,
 * so full opacity takes 1000 frames.
 */
using UnityEngine;

public class CloudsMove : MonoBehaviour {

	private Vector3 target;
	private Vector3 pos;
	private Vector3 step;
	private float v;
	private float alpha;
	private SpriteRenderer sr;
	private bool darkEnable = false;
	private float to;
	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		Reset ();
	}

	public void Reset() {
		if (sr != null) {
			sr.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (darkEnable) {
			transform.position += step;
			// v is two steps long, so arrival is caught before the cloud can overshoot, and a new
			// target with a fresh step is drawn.
			if ((transform.position - target).magnitude < v) {
				target = new Vector3 (Random.Range (-3, 3), Random.Range (-6, 6), 0);
				step = (target - transform.position) / 300;
				v = step.magnitude * 2;
			}
			// Alpha rises only while below the cap, so MakeDark(0.5f) stops the fade near half
			// opacity.
			if (alpha < to) {
				alpha += 0.001f;
				sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, alpha);
			}
		}
	}

	public void MakeDark(float to) {
		this.to = to;
		if (sr != null) {
			sr.enabled = true;
		}
		alpha = 0;
		target = new Vector3 (Random.Range (-3, 3), Random.Range (-6, 6), 0);
		step = (target - transform.position) / 300;
		v = step.magnitude*2;
		if (sr != null) {
			sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, alpha);
		}
		darkEnable = true;
	}
	public void MakeDark() {
		MakeDark (1.0f);
	}
}
