/*
 * Mirrors tuning values in named InputFields. Start writes the current values from a PlayerInfo
 * and a SpawnerController into the fields, each found by object name. Each public method reads
 * back one field, parses its text as a float and passes it to the matching setter, so the field
 * names in Start and in the methods must agree.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidersChange : MonoBehaviour {
	public PlayerInfo pi;
	public SpawnerController sc;
	// Use this for initialization
	public void Start () {
		// GameObject.Find returns only active objects, so every field must exist and be active
		// when Start runs, or the GetComponent call is made on null.
		GameObject.Find ("slider_speed").GetComponent<InputField> ().text = pi.getAirspeed ().ToString ();
		GameObject.Find ("slider_doublechance").GetComponent<InputField> ().text = pi.getDoubleKill ().ToString ();

		GameObject.Find ("slider_damage").GetComponent<InputField> ().text = pi.getDamage ().ToString ();
		GameObject.Find ("slider_damageLow").GetComponent<InputField> ().text = pi.getDamageLow ().ToString ();
		GameObject.Find ("slider_square").GetComponent<InputField> ().text = pi.getSquare ().ToString ();

		GameObject.Find ("slider_vradius").GetComponent<InputField> ().text = pi.getVRadius ().ToString ();
		GameObject.Find ("slider_vdamage").GetComponent<InputField> ().text = pi.getVDamage ().ToString ();
		GameObject.Find ("slider_vspeed").GetComponent<InputField> ().text = pi.getVSpeed ().ToString ();

		// Spawner values are read from public fields but written back through setter methods.
		GameObject.Find ("slider_rspeed").GetComponent<InputField> ().text = sc.rabbitSpeed.ToString ();
		GameObject.Find ("slider_rinterval").GetComponent<InputField> ().text = sc.maxInterval.ToString ();
		GameObject.Find ("slider_rhealth").GetComponent<InputField> ().text = sc.rabbitHealth.ToString ();

	}

	/// <summary>
	/// float.Parse follows the current culture and throws a FormatException on empty or non-numeric
	/// text, so the setter is not reached and the value stays as it was.
	/// </summary>
	public void speed() {
		pi.setAirspeed (float.Parse(GameObject.Find ("slider_speed").GetComponent<InputField> ().text));
	}

	public void doubleChance() {
		pi.setDoubleKill (float.Parse(GameObject.Find ("slider_doublechance").GetComponent<InputField> ().text));
	}


	public void damage() {
		pi.setDamage (float.Parse(GameObject.Find ("slider_damage").GetComponent<InputField> ().text));
	}

	public void damageLow() {
		pi.setDamageLow (float.Parse(GameObject.Find ("slider_damageLow").GetComponent<InputField> ().text));
	}

	public void square() {
		pi.setSquare (float.Parse(GameObject.Find ("slider_square").GetComponent<InputField> ().text));
	}


	public void vradius() {
		pi.setVRadius (float.Parse(GameObject.Find ("slider_vradius").GetComponent<InputField> ().text));
	}

	public void vdamage() {
		pi.setVDamage (float.Parse(GameObject.Find ("slider_vdamage").GetComponent<InputField> ().text));
	}

	public void vspeed() {
		pi.setVSpeed (float.Parse(GameObject.Find ("slider_vspeed").GetComponent<InputField> ().text));
	}


	public void rspeed() {
		sc.setRabbitSpeed (float.Parse(GameObject.Find ("slider_rspeed").GetComponent<InputField> ().text));
	}

	public void rinterval() {
		sc.setMaxInterval (float.Parse(GameObject.Find ("slider_rinterval").GetComponent<InputField> ().text));
	}

	public void rhealth() {
		sc.setRabbitHealth (float.Parse(GameObject.Find ("slider_rhealth").GetComponent<InputField> ().text));
	}
}
