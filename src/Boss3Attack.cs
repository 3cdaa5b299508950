/*
 * Passes an AttackEnds call on this object to the assigned Boss3Controller.
 */
using UnityEngine;

public class Boss3Attack : MonoBehaviour {
	public Boss3Controller bc;
	
	public void AttackEnds() {
		bc.AttackEnds();
	}
}
