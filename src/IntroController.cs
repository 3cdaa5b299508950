/*
 * Plays the intro clip and lets the game start only after the clip stops or Finished is called.
 */
using UnityEngine;

public class IntroController : MonoBehaviour {
    private bool isFinished;
    public GAF.Core.GAFMovieClip movie;
    public GameObject btn;
    
	void Start () {
    }

    public void Finished() {
        isFinished = true;
    }

    public void GoGame() {
        // Until then, presses of the go button do nothing.
        if(isFinished) {
            movie.gameObject.SetActive(false);
            Camera.main.GetComponent<GameController>().StartAfterIntro();
        }
    }

    /// <summary>
    /// Hides the start button, plays the clip from frame 0, and shows the button again and sets the
    /// flag when the clip's stop event fires.
    /// </summary>
    public void StartMovie() {
        btn.SetActive(false);
        movie.gameObject.SetActive(true);
        movie.gotoAndPlay(0);
        movie.on_stop_play += (iclip) =>
        {
            btn.SetActive(true);
            isFinished = true;
        };
    }

    // Update is called once per frame
    void Update () {
	
	}
}
