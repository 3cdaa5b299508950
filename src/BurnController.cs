/*
 * Swaps three sprite renderers between two looks: element 0 of each sprite array, set by Start and
 * Reset, and element 1, set by MakeBurn.
 */
using UnityEngine;

public class BurnController : MonoBehaviour {
	public SpriteRenderer level;
	public SpriteRenderer level_up;
	public SpriteRenderer tree;

	public Sprite[] slevel;
	public Sprite[] slevel_up;
	public Sprite[] stree;
	// Use this for initialization
	void Start () {
		Reset ();
	}
	
	public void MakeBurn() {
		level.sprite = slevel[1];
		level_up.sprite = slevel_up [1];
		tree.sprite = stree [1];
	}

	public void Reset() {
		level.sprite = slevel[0];
		level_up.sprite = slevel_up [0];
		tree.sprite = stree [0];
	}
}
