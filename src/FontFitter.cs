/*
 * Sets a Text's font size to its rect height in pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontFitter : MonoBehaviour {
    private int height;
   
	void Update () {
	    // The rect height can read 0 before layout runs, so Update retries each frame until it
	    // gets a positive height and then stops.
	    if (height == 0) {
	    	height = (int)GetComponent<RectTransform>().rect.height;
	        if(height > 0)
	            gameObject.GetComponent<Text>().fontSize = height;
	    }    
	}
	
	/// <summary>
	/// Forces a new measurement, for use after the rect becomes active or changes size.
	/// </summary>
	public void SetSize() {
        height = (int)GetComponent<RectTransform>().rect.height;
        if(height > 0)
            gameObject.GetComponent<Text>().fontSize = height;
	}
}
