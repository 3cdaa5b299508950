/*
 * Fills and shows the end-of-round dialog: a random localized title, the round result, and either
 * a second-chance offer or the progress toward the next aim reported by AimControl.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EndDialog : MonoBehaviour {
    public Text titul;
    public Text count;
    public Text watchAd;
    public GameObject watchAdBtn;
    public GameObject close1;
    public GameObject close2;

    public AimControl ac;
    
    void Start () {
    }

    void Update () {

    }

    public void Show(bool showSecondChance, int result, int bonusCoins) {
        gameObject.SetActive(true);
        // With a second chance, the ad button and close1 show and the text carries the player's
        // remaining second chances; otherwise close2 shows and the text carries the two values
        // setCurAim returns, truncated to int.
        if(showSecondChance) {
            watchAd.gameObject.SetActive(true);
            watchAd.text = string.Format(Localizator.s("useSecondChance"), Camera.main.GetComponent<PlayerInfo>().getSecondChance());
            watchAdBtn.SetActive(true);
            close1.SetActive(true);
            close2.SetActive(false);
        } else {
            watchAdBtn.SetActive(false);
            close2.SetActive(true);
            close1.SetActive(false);
            Vector2 ratio = ac.setCurAim(result);
            watchAd.text = string.Format(Localizator.s("res_text_next"), (int)(ratio.x), (int)(ratio.y));
        }

        // The int overload excludes the upper bound, so the key is one of titul_1 to titul_8.
        int randomTitul = UnityEngine.Random.Range(1, 9);

        titul.text = Localizator.s("titul_" + randomTitul);
        // Refit after the text changes, since FontWFitter sizes by text length.
        titul.GetComponent<FontWFitter>().setSize();
        count.text =  string.Format(Localizator.s("res_text_cnt"), result);
    }
}
