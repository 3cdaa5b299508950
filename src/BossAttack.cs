/*
 * Passes an AttackEnds call on this object to the assigned Boss5Controller.
 */
using UnityEngine;

public class BossAttack : MonoBehaviour {
	public Boss5Controller bc;
	
	public void AttackEnds() {
		bc.AttackEnds();
	}
}
