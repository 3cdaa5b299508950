/*
 * Passes an AttackEnds call on this object to the assigned Boss4Controller.
 */
using UnityEngine;

public class Boss4Attack : MonoBehaviour {
	public Boss4Controller bc;
	
	public void AttackEnds() {
		bc.AttackEnds();
	}
}
