using UnityEngine;

public class LocalizeText : MonoBehaviour {
    
    public string text;

	// Use this for initialization
	void Awake () {
        // The text field holds the localization key, and the component text is replaced in Awake.
        GetComponent<UnityEngine.UI.Text>().text = Localizator.s(text);
	}

}
