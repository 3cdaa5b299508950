/*
 * Picks engSprite when the system language is English and ruSprite for every other language, once
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImage : MonoBehaviour {

    public Sprite engSprite;
    public Sprite ruSprite;

    void Awake () {
        if(Application.systemLanguage.ToString() == "English")
        {
            GetComponent<Image>().sprite = engSprite;
        }
        else
        {
            GetComponent<Image>().sprite = ruSprite;
        }
    }
}
