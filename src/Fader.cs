/*
 * Fades a black overlay in and, once it is opaque, clears the level and opens the end dialog.
 * FadeIn arms the fade and FixedUpdate runs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour {

    /// <summary>
    /// Starts true so nothing fires until FadeIn clears it.
    /// </summary>
    private bool isFaded = true;
    private Image im;
    public float targetAlpha;
    private bool loose;
    public EndDialog ed;

    private int result;
    private int bonusCoins;

    void Awake () {
        im = gameObject.GetComponent<Image>();
    }
	
	void FixedUpdate () {
        if(Mathf.Abs(im.color.a - targetAlpha) > 0.05f) {
            // Each fixed step closes half the remaining gap: from 0 toward 1 the alpha goes 0.5,
            // 0.75, 0.875, 0.9375, 0.96875, which is within 0.05, so it snaps to 1.
            im.color = new Color(0,0,0,im.color.a + (targetAlpha - im.color.a) / 2);
        } else {
            if(!isFaded) {
                im.color = new Color(0, 0, 0, targetAlpha);
                isFaded = true;
                Camera.main.GetComponent<GameController>().ClearLevel();
                // loose is inverted into the dialog's second-chance flag.
                ed.Show(!loose, result, bonusCoins);
            }
        }
    }

    public void FadeIn(bool showLoose, int _result, int _bonusCoins) {
        targetAlpha = 1;
        GetComponent<Image>().enabled = true;
        GetComponent<Image>().color = new Color(0, 0, 0, 0);
        isFaded = false;
        loose = showLoose;
        result = _result;
        bonusCoins = _bonusCoins;
        gameObject.SetActive(true);
    }
}
