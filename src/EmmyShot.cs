/*
 * Calling setShot forwards to setCanShot on the assigned GrandDaughterController.
 */
using UnityEngine;

public class EmmyShot : MonoBehaviour {
	public GrandDaughterController emmy;

	public void setShot() {
		emmy.setCanShot();
	}
}
