/*
 * Sizes a Text's font so its characters fit the rect width, capped at the rect height.
 */
using UnityEngine;

public class FontWFitter : MonoBehaviour {

    private float width;
    private float height;
    private bool setted;

	// Use this for initialization
	void Start () {
        // The size is cached once in Start, so later rect changes are not seen by setSize.
        width = (int)GetComponent<RectTransform>().rect.width;
        height = (int)GetComponent<RectTransform>().rect.height;
	}
    

	
	// Update is called once per frame
	void Update () {
	    if(!setted) {
            setted = true;
            setSize();
        }
	}

    public void setSize() {
        // Width 300 with 10 characters gives 300/10*1.8 = 54, which a height of 40 caps to 40.
        GetComponent<UnityEngine.UI.Text>().fontSize = (int)(Mathf.Min(width / GetComponent<UnityEngine.UI.Text>().text.Length * 1.8f, height));
    }
}
