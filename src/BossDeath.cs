/*
 * Hides the linked boss by forwarding a Death call to its BossController.
 */
using UnityEngine;

public class BossDeath : MonoBehaviour {
    public BossController bc;
    public void Death()
    {
        bc.Hide();
    }
}
