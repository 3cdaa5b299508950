/*
 * Shakes the camera by hopping between random points within 0.1 of (0,0) at z -10, each hop made
 * in two equal frame steps. After the given count of hops, 5 by default, the last hop returns the
 * camera to (0,0,-10).
 */
using UnityEngine;

public class Shaker : MonoBehaviour {
	private Vector3 target;
	private Vector3 step;
	private int cntShake = 0;
	// Use this for initialization
	void Start () {
		target = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (cntShake > 0) {
			// Arrival within 0.01 snaps exactly to the target before the next hop is planned.
			if ((target - transform.position).magnitude < 0.01f) {
				cntShake--;
				transform.position = target;
				step = Vector3.zero;
				if (cntShake > 0) {
					GoNext ();
				}
				return;
			}
		}
		if (step.x != 0 || step.y != 0) {
			transform.position += step; 
		}
	}

	public void Shake() {
		Shake (5);
	}

	public void Shake(int cnt) {
		cntShake = cnt;
		GoNext();
	}

	private void GoNext() {	
		if (cntShake > 1) {
			target = new Vector3 (Random.Range (-0.1f, 0.1f), Random.Range (-0.1f, 0.1f), -10);
		} else {
			target = new Vector3 (0, 0, -10);
		}
		step = (target - transform.position) / 2;
	}
}
