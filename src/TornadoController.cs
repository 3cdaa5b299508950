/*
 * Drives a tornado that wanders between random points, hits nearby rabbits and reappears after a
 * random pause. ShowTornado starts a run and calls Launch, which picks a new target and divides
 * the path into 100 equal steps. While it is enabled and not paused, Update moves one step per
 * frame and calls Tornado on the RabbitController of each spawner child within one unit. On
 * arrival it launches another leg. Once MAX_SCREEN_TIME has passed or needHide is set, it plays
 * TornadoDie instead and starts a pause whose expiry calls ShowTornado.
 */
using UnityEngine;

public class TornadoController : MonoBehaviour
{
    private Vector3 target;
    /// <summary>
    /// One hundredth of the leg from the current position; stepf is its length and also serves as
    /// the arrival tolerance.
    /// </summary>
    private Vector3 step;
    private float stepf;

    private float atScreen;
    /// <summary>
    /// -10 means no pause is pending; positive values count down, and a value between -10 and 0
    /// means the pause has just run out.
    /// </summary>
    private float pauseTime = -10;
    public float MAX_SCREEN_TIME = 10;
    public float MAX_PAUSE = 5;

    private bool isEnabled = false;
    private bool needHide = false;

    public Transform spawner;
    public AudioSource sound;

	// Use this for initialization
	void Start ()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isEnabled)
        {
            if (pauseTime > 0)
            {
                pauseTime -= Time.deltaTime;
            }
            else if (pauseTime > -10)
            {
                pauseTime = -10;
                isEnabled = false;

                ShowTornado();
            }
            else
            {
                atScreen += Time.deltaTime;

                Vector3 v = target - transform.position;
                if (v.magnitude < stepf)
                {
                    if (!needHide && atScreen < MAX_SCREEN_TIME)
                    {
                        Launch();
                    }
                    else
                    {
                        // With MAX_PAUSE at 5 this gives a pause of 3 to 7 seconds.
                        pauseTime = Random.Range(MAX_PAUSE - 2, MAX_PAUSE + 2);

                        GetComponent<Animator>().Play("TornadoDie");
                    }
                }
                else
                {
                    // The step is not scaled by deltaTime, so a leg takes about 100 frames.
                    transform.position += step;

                    foreach (Transform x in spawner)
                    {
                        Vector3 u = x.position - transform.position;
                        if (u.magnitude < 1)
                        {
                            x.gameObject.GetComponent<RabbitController>().Tornado();
                        }
                    }
                }
            }
        }
    }

    public void ShowTornado()
    {
        if (!isEnabled)
        {
            sound.Play();

            isEnabled = true;
            needHide = false;

            // Integer Random.Range excludes its maximum, so x is a whole number from -4 to 6.
            transform.position = new Vector3(Random.Range(-4, 7), Random.Range(-1.5f, 2.5f), 0);
            target = new Vector3(Random.Range(-4, 7), Random.Range(-1.5f, 2.5f), 0);
            atScreen = 0;

            transform.GetChild(0).gameObject.SetActive(true);
            Debug.Log("set active");

            GetComponent<Animator>().Play("TornadoIn");

            Launch();
        }
    }

    public void HideTornado()
    {
        isEnabled = false;
        sound.Stop();
        transform.GetChild(0).gameObject.SetActive(false);
    }

    private void Launch()
    {
        transform.GetChild(0).gameObject.SetActive(true);
       
        target = new Vector3(Random.Range(-4, 7), Random.Range(-1.5f, 2.5f), 0);
        step = (target - transform.position) / 100;
        stepf = step.magnitude;
    }

    private void Hide()
    {
        sound.Stop();
        transform.GetChild(0).gameObject.SetActive(false);

        if (needHide)
        {
            isEnabled = false;
        }
    }
}
