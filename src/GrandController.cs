using UnityEngine;

public class GrandController : MonoBehaviour {

	// Use this for initialization
	private float timer;
	void Start () {
		// The integer overload returns whole seconds from 10 to 29.
		timer = Random.Range (10, 30);
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (timer < 0) {
			timer = Random.Range (10, 30);
			GetComponent<Animator> ().SetBool ("Scream", true);
		}
	}
	public void UnsetScream()
	{
		GetComponent<Animator> ().SetBool ("Scream", false);
	}
}
