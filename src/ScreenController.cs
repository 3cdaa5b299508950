/*
 * Shows or hides a screen by toggling its Canvas; FadeIn and FadeOut switch at once with no fade.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour {

	void Start () {
    }

	void Update () {
    }

    public void FadeOut() {
        gameObject.GetComponent<Canvas>().enabled=false;
    }

    public void FadeIn() {
        gameObject.GetComponent<Canvas>().enabled=true;
    }
    
}
