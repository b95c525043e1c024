/*
 * Turns mouse clicks on a collider tagged "ball" into a press-and-release effect. On button down
 * it asks the Game component to Decrease, and only if that returns true does it play the ball's
 * "Down" animation and an "on" sound. Release then plays the matching "DownReverse" animation and
 * an "off" sound. stopper allows one press per click, stopper2 makes release react only after a
 * successful press, and scale grows while pressed and shrinks otherwise, clamped between minScale
 * and maxScale.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {
	public GameObject bubbles;
    public GameObject game;
    public GameObject sounds;
    public GameObject Ball;
    public float scale;
    public float maxScale;
    public float minScale;
    public Vector2 pos;
    /// <summary>
    /// Largest length pos may have after clamping.
    /// </summary>
    public float maxCoord = 0.2f;
    public float scaleSpeed = 0.1f;

    /// <summary>
    /// For ballIndex 5, picks one of four animation variants, stepping 0, 1, 2, 3 and back to 0 on
    /// each release.
    /// </summary>
    private int animCounter;

    public bool press;

    /// <summary>
    /// Set on any press that hits the ball, cleared on release, so a held button cannot trigger
    /// Decrease again.
    /// </summary>
    public bool stopper = false;

    /// <summary>
    /// False only between a successful press and its release, so a release with no accepted press
    /// does nothing.
    /// </summary>
    public bool stopper2 = true;

    public AudioClip on1;
    public AudioClip off1;

    public AudioClip on2;
    public AudioClip off2;

    // Use this for initialization
    void Start () {
        // Overrides any inspector value at startup.
        scale = 0.13f;
    }
    
    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.Log(ray);
            // The ray origin is mirrored through the origin, then limited to maxCoord; (0.3, 0)
            // with the default 0.2 becomes (-0.2, 0).
            pos = new Vector2(-1 * ray.origin.x, -1 * ray.origin.y);
            pos = Vector2.ClampMagnitude(pos, maxCoord);
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit, 100))
            {
                if(hit.collider.gameObject.CompareTag("ball") == true && stopper == false)
                {
                    // When Decrease returns false, no animation, sound or press state follows.
                    if(game.GetComponent<Game>().Decrease())
                    {

                        if (game.GetComponent<Game>().ballIndex == 5)
                        {
                            // Press and release read the same counter, since it only advances
                            // after the reverse animation starts; the first click plays
                            // "ball5Down", then "ball5DownReverse", and the next click plays
                            // "ball5Down2".
                            switch(animCounter)
                            {
                                case 1:
                                    Ball.GetComponent<Animator>().Play("ball5Down2");
                                    break;
                                case 2:
                                    Ball.GetComponent<Animator>().Play("ball5Down3");
                                    break;
                                case 3:
                                    Ball.GetComponent<Animator>().Play("ball5Down4");
                                    break;
                                case 0:
                                    Ball.GetComponent<Animator>().Play("ball5Down");
                                    break;
                            }
                        }
                        else
                        {
                            // The state name is built from the index, so ballIndex 2 plays
                            // "ball2Down".
                            Ball.GetComponent<Animator>().Play("ball" + game.GetComponent<Game>().ballIndex + "Down");
                        }

                        press = true;
                        stopper2 = false;

                        if (game.GetComponent<Game>().soundIndex == 1)
                        {
                            GetComponent<AudioSource>().clip = on1;
                            GetComponent<AudioSource>().Play();
                        }

                        if (game.GetComponent<Game>().soundIndex == 2)
                        {
                            GetComponent<AudioSource>().clip = on2;
                            GetComponent<AudioSource>().Play();
                        }

                    }
                    // Set even when Decrease failed, so a refused click is not retried until the
                    // button is released.
                    stopper = true;
                    
                }
            }
        }
        if(Input.GetMouseButtonUp(0))
        {
            press = false;
            stopper = false;
            if(stopper2 == false)
            {

                if (game.GetComponent<Game>().ballIndex == 5)
                {
                    switch (animCounter)
                    {
                        case 1:
                            Ball.GetComponent<Animator>().Play("ball5DownReverse2");
                            break;
                        case 2:
                            Ball.GetComponent<Animator>().Play("ball5DownReverse3");
                            break;
                        case 3:
                            Ball.GetComponent<Animator>().Play("ball5DownReverse4");
                            break;
                        case 0:
                            Ball.GetComponent<Animator>().Play("ball5DownReverse");
                            break;
                    }
                    
                }
                else
                {
                    // For ballIndex 3 this plays "ball3DownReverse".
                    Ball.GetComponent<Animator>().Play("ball" + game.GetComponent<Game>().ballIndex + "DownReverse");
                }

                if (game.GetComponent<Game>().ballIndex == 5)
                {
                    animCounter++;
                    
                }

                // Wraps 3 back to 0; only ballIndex 5 ever advances the counter.
                if (animCounter > 3)
                {
                    animCounter = 0;
                }


                // Writes -1 to the Animator's "speed" float parameter after the reverse state
                // starts.
                Ball.GetComponent<Animator>().SetFloat("speed", -1);

                if (game.GetComponent<Game>().soundIndex == 1)
                {
                    GetComponent<AudioSource>().clip = off1;
                    GetComponent<AudioSource>().Play();
                }

                if (game.GetComponent<Game>().soundIndex == 2)
                {
                    GetComponent<AudioSource>().clip = off2;
                    GetComponent<AudioSource>().Play();
                }

                // Re-arms the guard so the next release does nothing unless another press
                // succeeds.
                stopper2 = true;
            }

        }
        if(press == true)
        {
            Debug.Log("press");
            // Scale changes at scaleSpeed per second regardless of frame rate; with 0.1 it takes
            // one second to grow by 0.1.
            scale += scaleSpeed * Time.deltaTime;
            if(scale >= maxScale)
            {
                scale = maxScale;
            }
        }
        else
        {
            Debug.Log("no press");
            scale -= scaleSpeed * Time.deltaTime;
            if (scale <= minScale)
            {
                scale = minScale;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "bullet")
        {

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "bullet")
        {

        }
    }
}
