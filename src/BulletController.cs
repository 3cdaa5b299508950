/*
 * Draws an instant shot as a beam stretched from start to target. On the first frame its timer
 * passes 0.02 seconds, it deactivates itself and applies the stored damage to the target rabbit,
 * if there is one.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {

	private float damage;

	private float airspeed;

	private float timer;
	public GameController controller;
	private Vector3 pos;
	private Vector3 start;
	private Vector3 target;
	private Vector3 step;
	private GameObject rabbit;
	public AudioSource snd_explosion;
	private bool isExploded;

	private bool isStarted = false;

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer > 0.02f) {
			Explode ();
		}
	}

	public void Shot(Vector3 start, Vector3 target, float damage, GameObject rabbit)
	{	
		this.start = new Vector3 (start.x, start.y, start.z);
		this.target = new Vector3 (target.x, target.y, target.z);
		this.transform.position = this.target;
		this.transform.localScale = Vector3.one;
		// Angle in degrees of the start-to-target vector; e.g. start (0,0) and target (3,3) give
		// 45.
		float angle = Mathf.Atan2 ((this.target - this.start).y, (this.target - this.start).x)*180f/Mathf.PI;
		this.transform.eulerAngles = new Vector3 (0, 0, angle);
		// Child 1 is stretched along x to the beam length, so start (0,0) and target (3,4) give an
		// x scale of 5.
		this.transform.GetChild (1).localScale = new Vector3 ((this.target - this.start).magnitude, 1, 1);
		this.damage = damage;
		this.rabbit = rabbit;
		isStarted = true;
		isExploded = false;
		timer = 0;
	}

	void Explode()
	{
		Hide ();
		isExploded = true;
		if (rabbit != null) {
			transform.position = rabbit.transform.position;
			rabbit.GetComponent<RabbitController> ().Hit (damage, true);
		}
	}

	void Hide()
	{
		this.gameObject.SetActive(false);

	}

	void OnDisable()
	{
		isExploded = true;
		Hide ();
	}

}
