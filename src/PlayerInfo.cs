/*
 * Holds an integer count, skins, and a set of float stats, all backed by PlayerPrefs. Start reads
 * every key with its default and writes it straight back, so each key exists in PlayerPrefs after
 * the first Start. Each setter assigns its field and saves it at once, so no separate save step is
 * needed. Until Start runs, the getters return the field initializers, which equal the load
 * defaults.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {

	/// <summary>
	/// paySkins clamps this at 0, but addSkins adds its argument as given, with no check.
	/// </summary>
	private int skins;
	private float damage = 1;
	private float damageLow = 1;
	private float airspeed = 1;
	private float square = 1;
	/// <summary>
	/// These initializers match the defaults Start passes to PlayerPrefs, so a getter called before
	/// Start returns the same value.
	/// </summary>
	private float lifes = 10;
	private float secondChance=1;
	private float doubleKill = 1;
	private float vradius = 10;
	private float vdamage = 1;
	private float vspeed = 1;

	// Use this for initialization
	void Start () {

		skins = PlayerPrefs.GetInt ("skins", 0);
		damage = PlayerPrefs.GetFloat ("damage", 1);
		damageLow = PlayerPrefs.GetFloat ("damageLow", 1);
		airspeed = PlayerPrefs.GetFloat ("airspeed", 1);
		square = PlayerPrefs.GetFloat ("square", 1);
		lifes = PlayerPrefs.GetFloat ("lifes", 10);
		secondChance = PlayerPrefs.GetFloat ("secondChance", 1);
		doubleKill = PlayerPrefs.GetFloat ("doubleKill", 1);
		vradius = PlayerPrefs.GetFloat ("vradius", 10);
		vdamage = PlayerPrefs.GetFloat ("vdamage", 1);
		vspeed = PlayerPrefs.GetFloat ("vspeed", 1);

		// Writing the loaded values back stores the defaults on the first run.
		PlayerPrefs.SetInt ("skins", skins);
		PlayerPrefs.SetFloat ("damage", damage);
		PlayerPrefs.SetFloat ("damageLow", damageLow);
		PlayerPrefs.SetFloat ("airspeed", airspeed);
		PlayerPrefs.SetFloat ("square", square);
		PlayerPrefs.SetFloat ("lifes", lifes);
		PlayerPrefs.SetFloat ("secondChance", secondChance);
		PlayerPrefs.SetFloat ("doubleKill", doubleKill);
		PlayerPrefs.SetFloat ("vradius",vradius); 
		PlayerPrefs.SetFloat ("vdamage",vdamage); 
		PlayerPrefs.SetFloat ("vspeed",vspeed); 
	}

	public float getLifes() {
		Debug.Log("lifes="+lifes);
		return lifes;
	}

	public void setLifes(float _lifes) {	
		lifes = _lifes;
		PlayerPrefs.SetFloat ("lifes", lifes);
	}

	public int getSkins() {
		return skins;
	}
	
	public void addSkins(int _skins) {	
		skins += _skins;
		PlayerPrefs.SetInt ("skins", skins);
	}
	
	public void paySkins(int _skins) {	
		skins -= _skins;
		// Paying more than is held empties the count instead of going negative: 5 minus 8 gives 0.
		if (skins < 0)
						skins = 0;
		PlayerPrefs.SetInt ("skins", skins);
	}

	/// <summary>
	/// Returns (damage, damageLow, flag). A crit doubles both damages and sets z to 1: damage 3 and
	/// damageLow 1 give (6, 2, 1), or (3, 1, 0) without a crit.
	/// </summary>
	public Vector3 getDamageWithDoubleKill(bool isCrit) {
	
		if (isCrit)
			return new Vector3 (damage * 2, damageLow * 2, 1);
		return new Vector3 (damage, damageLow, 0);
	}

	public float getDamage() {	
		return damage;
	}
	
	/// <summary>
	/// Each setter replaces the value outright and saves it, so callers pass the new total, not an
	/// increment.
	/// </summary>
	public void setDamage(float _damage) {	
		damage = _damage;
		PlayerPrefs.SetFloat ("damage", damage);
	}
	
	public float getDamageLow() {	
		return damageLow;
	}

	public void setDamageLow(float _damageLow) {	
		damageLow = _damageLow;
		PlayerPrefs.SetFloat ("damageLow", damageLow);
	}

	public float getAirspeed() {	
		return airspeed;
	}
	
	public void setAirspeed(float _airspeed) {	
		airspeed = _airspeed;
		PlayerPrefs.SetFloat ("airspeed", airspeed);
	}

	
	public float getSquare() {	
		return square;
	}
	
	public void setSquare(float _square) {	
		square = _square;
		PlayerPrefs.SetFloat ("square", square);
	}

	public float getSecondChance() {
		Debug.Log("secondChance="+secondChance);
		return secondChance;
	}


	public void setSecondChance(float _schance) {	
		secondChance = _schance;
		PlayerPrefs.SetFloat ("secondChance", secondChance);
	}

	public float getDoubleKill() {	
		return doubleKill;
	}
	
	public void setDoubleKill(float _doubleKill) {	
		doubleKill = _doubleKill;
		PlayerPrefs.SetFloat ("doubleKill", doubleKill);
	}
	
	public float getVRadius() {	
		return vradius;
	}
	
	public void setVRadius(float _vradius) {	
		vradius = _vradius;
		PlayerPrefs.SetFloat ("vradius", vradius);
	}
	
	public float getVDamage() {	
		return vdamage;
	}
	
	public void setVDamage(float _vdamage) {	
		vdamage = _vdamage;
		PlayerPrefs.SetFloat ("vdamage", vdamage);
	}
	
	public float getVSpeed() {	
		return vspeed;
	}
	
	public void setVSpeed(float _vspeed) {	
		vspeed = _vspeed;
		PlayerPrefs.SetFloat ("vspeed", vspeed);
	}
}
