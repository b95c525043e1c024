/*
 * Drives a touch-reactive ball scene each frame: a tap that raycasts onto a collider sphere and is
 * accepted by the Game component's Decrease() sets press and plays an "on" sound, and releasing
 * the button plays the matching "off" sound. While press holds, the ball body and grid shrink
 * toward minScale, and they grow back toward maxScale once press clears. Update then runs one of
 * five animation sets picked by Game.ballIndex. Each set fades sprites, swaps narval animator
 * states with paired up/down flags and raises or lowers the music. Last, Update hides the effect
 * objects that the current index does not use.
 */
using UnityEngine;

public class BallScript2 : MonoBehaviour
{
    public GameObject spherePrefab;
    public GameObject spherePrefab2;
    public GameObject spherePrefab3;
    public GameObject bubbles;
    public GameObject ballBody, ballGrid;
    public GameObject ballObject;
    public GameObject narval;
    public GameObject rainbow;
    public GameObject candyRain;
    public ParticleSystem candy1, candy2;
    public GameObject rainbowSpiral;
    public GameObject Space;
    public GameObject mask;
    public GameObject Xmas;
	public ParticleSystem candyXmas1, candyXmas2, candyXmas3;
	public GameObject music;
    public Animator narvalAnimator;
    public AnimatorClipInfo[] infoAnim;
    /// <summary>
    /// Fade levels that the animation sets ramp by Time.deltaTime and use as sprite alpha; Update
    /// resets a set's value to 0 whenever ballIndex moves away from that set.
    /// </summary>
    public float color;
    public float colorB;
    public float colorC;
    public float colorF;
    public GameObject game;
    public GameObject sounds;
    public float maxCoord = 0.2f;
    public float angle = 0, speedRot;
    public Vector3 OriginPos;
    /// <summary>
    /// scale is the interpolation factor between minScale (0) and maxScale (1) for the ball body
    /// and grid, moved at scaleSpeed units per second.
    /// </summary>
    public float scale, scaleSpeed = 1;
    public Vector3 maxScale, minScale;
    public Vector2 pos;
    public Vector3 hitPoint, hitPointReverse;
    /// <summary>
    /// press is true from an accepted tap until mouse up or an application pause; most per-frame
    /// logic branches on it.
    /// </summary>
    public bool press, stopper = false, stopper2 = true;
    public AudioClip on1, off1, on2, off2;
    public float angleRot;
    public bool setted = false;
    /// <summary>
    /// Cleared on every pressed frame, so the first released frame sends OnPressOut to all collider
    /// spheres once and then sets it again.
    /// </summary>
    public bool onceDecrease = false;
    /// <summary>
    /// Set after a press raycast hits anything and cleared on mouse up, so one press tests at most
    /// one raycast.
    /// </summary>
    public bool onceTouch = false;
    public GameObject maxBall, minBall;
    /// <summary>
    /// Filled in Awake by tag lookup; ballMeshes is also the list that set 5 tints every frame.
    /// </summary>
    public GameObject[] ballsColliders;
    public GameObject[] ballMeshes;
    /// <summary>
    /// One of color1..color7, picked per accepted tap; set 5 blends the mini-sphere meshes from red
    /// toward it.
    /// </summary>
    public Color targetColor;
    public Color color1 = Color.blue, color2 = Color.cyan, color3 = Color.gray, color4 = Color.yellow;
    public Color color5 = Color.magenta, color6 = Color.white, color7 = Color.green;
    public Vector3 posState;
    public Vector3 narvalPos1;
    public Vector3 narvalPos2;
    public Vector3 narvalPos3;
    public Vector3 narvalPos4;
    public Vector3 narvalPos5;
    /// <summary>
    /// Blend factor for the set 5 tint: it rises at 2 per second while pressed and falls at the
    /// same rate when released.
    /// </summary>
    public float colorT;

    /// <summary>
    /// Links each collider sphere to the mini-sphere mesh that has the same object name, storing
    /// the mesh in the collider's ballRaycastHit.protege and turning its renderer on. A mesh with
    /// no same-named collider is left untouched, and if several meshes share a name, each is
    /// enabled but the last one found stays as protege.
    /// </summary>
    void Awake()
    {
        ballsColliders = GameObject.FindGameObjectsWithTag("colliderSphere");
        ballMeshes = GameObject.FindGameObjectsWithTag("miniSphere");

        for (int i = 0; i < ballsColliders.Length; i++)
        {
            foreach (GameObject item in ballMeshes)
            {
                if (ballsColliders[i].name.Equals(item.name))
                {
                    ballsColliders[i].GetComponent<ballRaycastHit>().protege = item;
                    item.GetComponent<MeshRenderer>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// The body's starting world position, captured once after every Awake has run.
    /// </summary>
    void Start()
    {
        OriginPos = ballBody.transform.position;
    }

    /// <summary>
    /// Lets set 4 start the mask's reverse animation only once per release; set 4 clears it on
    /// every pressed frame.
    /// </summary>
    private bool onceForSpace;

    /// <summary>
    /// Input is read only while ADS.currentScene is "Game", but the scaling, the animation set
    /// switch and the cleanup of unused effects run every frame in any scene.
    /// </summary>
    void Update()
    {
        if (ADS.currentScene.Equals("Game"))
        {
            // Mouse button 0 also stands for the first touch on mobile in Unity, so this one path
            // handles taps.
            if (Input.GetMouseButtonDown(0))
            {
                if (!onceTouch)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    // The ray reaches at most 100 units; on a miss onceTouch stays false.
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        if (hit.collider.gameObject.CompareTag("colliderSphere"))
                        {
                            // The tap only counts, and press is only set, if Game.Decrease()
                            // returns true; otherwise nothing visible happens for this press.
                            if (game.GetComponent<Game>().Decrease())
                            {
                                // Random.Range with int arguments excludes the upper bound, so
                                // this picks 1 to 7 and every case is reachable; a roll of 4 gives
                                // color4.
                                switch (Random.Range(1, 8))
                                {
                                    case 1:
                                        targetColor = color1;
                                        break;
                                    case 2:
                                        targetColor = color2;
                                        break;
                                    case 3:
                                        targetColor = color3;
                                        break;
                                    case 4:
                                        targetColor = color4;
                                        break;
                                    case 5:
                                        targetColor = color5;
                                        break;
                                    case 6:
                                        targetColor = color6;
                                        break;
                                    case 7:
                                        targetColor = color7;
                                        break;
                                }

                                // The hit collider starts the chain and is marked as the central
                                // ball; OnRaycastHit runs before the two flags are set.
                                hit.collider.gameObject.GetComponent<ballRaycastHit>().OnRaycastHit();
                                hit.collider.gameObject.GetComponent<ballRaycastHit>().startChain = true;
                                hit.collider.gameObject.GetComponent<ballRaycastHit>().centralBall = true;
                                maxBall = hit.collider.gameObject;
                                hitPoint = hit.point;
                                // Mirrors the hit point through the body's centre, which
                                // BallRotationUpdate and CirclePoints use as the far side of the
                                // ball.
                                hitPointReverse = InverseVector(hitPoint, ballBody);

                                press = true;
                                // soundIndex 1 and 2 choose between the two on/off clip pairs; any
                                // other value plays no sound.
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
                        }
                        // Sits outside the sphere-tag check, so a press that hits some other
                        // collider also uses up this press's single raycast.
                        onceTouch = true;
                    }
                }
            }
            // The off sound plays only if this press was accepted; press and onceTouch are cleared
            // on any release.
            if (Input.GetMouseButtonUp(0))
            {
                if (press)
                {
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
                }
                press = false;
                if (onceTouch)
                {
                    onceTouch = false;
                }

            }
        }
        // The pressed and released branches mirror each other: one drives scale and colorT toward
        // 0, the other toward 1.
        if (press)
        {
            // Re-arms the one-time OnPressOut broadcast for the next release.
            onceDecrease = false;

            // Only set 5 tints the meshes. colorT can go up to 1 + 2·deltaTime because the test
            // comes before the add, but Color.Lerp clamps t, so the colour stops at targetColor.
            // At colorT = 0.5 each mesh is halfway from red to the target.
            if (game.GetComponent<Game>().ballIndex == 5)
            {
                if (colorT <= 1)
                {
                    colorT += 2 * Time.deltaTime;
                }
                
                foreach (GameObject item in ballMeshes)
                {
                    item.GetComponent<MeshRenderer>().material.color = Color.Lerp(Color.red, targetColor, colorT);
                }
            }
            // The guard lets scale dip just below 0. Vector3.Lerp clamps t, so the size stays at
            // minScale. With scaleSpeed 1, going from 1 to 0 takes about one second at any frame
            // rate.
            if (scale >= 0)
            {
                scale -= scaleSpeed * Time.deltaTime;
            }
            // Body and grid get the same scale, so they always match in size.
            ballBody.transform.localScale = Vector3.Lerp(minScale, maxScale, scale);
            ballGrid.transform.localScale = Vector3.Lerp(minScale, maxScale, scale);
        }
        else
        {
            // Runs on the first released frame, including the very first frame after load, because
            // onceDecrease starts false.
            if (onceDecrease == false)
            {
                GameObject[] balls = GameObject.FindGameObjectsWithTag("colliderSphere");
                foreach (GameObject item in balls)
                {
                    item.GetComponent<ballRaycastHit>().OnPressOut();
                }
                onceDecrease = true;
            }
            // Fades the set 5 tint back to plain red at the same 2 per second rate, so a short tap
            // that released at colorT 0.4 returns to red in about 0.2 seconds.
            if (game.GetComponent<Game>().ballIndex == 5)
            {
                if (colorT >= 0)
                {
                    colorT -= 2 * Time.deltaTime;
                }
                foreach (GameObject item in ballMeshes)
                {
                    item.GetComponent<MeshRenderer>().material.color = Color.Lerp(Color.red, targetColor, colorT);
                }

            }
            // Mirrors the shrink: scale may reach just above 1, and the clamped Lerp keeps the
            // size at maxScale.
            if (scale <= 1)
            {
                scale += scaleSpeed * Time.deltaTime;
            }
            ballBody.transform.localScale = Vector3.Lerp(minScale, maxScale, scale);
            ballGrid.transform.localScale = Vector3.Lerp(minScale, maxScale, scale);
        }

        // ballIndex values outside 1 to 5 run no animation set, and the cleanup below then hides
        // every effect object.
        switch (game.GetComponent<Game>().ballIndex)
        {
            case 1:
                StartBallAnimationSet1();
                break;
            case 2:
                StartBallAnimationSet2();
                break;
            case 3:
                StartBallAnimationSet3();
                break;
            case 4:
                StartBallAnimationSet4();
                break;
            case 5:
                StartBallAnimationSet5();
                break;
        }

        // Each check turns off the shared objects the current index does not use and zeroes their
        // fade value. A later switch back to that set therefore starts its fade from 0. The spiral
        // is shared by sets 3 and 5, and the rainbow is kept for 1, 2 and 5.
        if (game.GetComponent<Game>().ballIndex != 2) // кэнди трэйнс
        {
            candyRain.SetActive(false);
        }
        if (game.GetComponent<Game>().ballIndex != 3 && game.GetComponent<Game>().ballIndex != 5)  // спираль
        {
            rainbowSpiral.SetActive(false);
            colorB = 0;
        }
        if (game.GetComponent<Game>().ballIndex != 4) // космос
        {
            Space.SetActive(false);
            colorC = 0;
        }
        if (game.GetComponent<Game>().ballIndex != 5) //нг
        {
            Xmas.SetActive(false);
            colorF = 0;
        }
        if (game.GetComponent<Game>().ballIndex != 1 && game.GetComponent<Game>().ballIndex != 2 && game.GetComponent<Game>().ballIndex != 5) // радуга
        {
            rainbow.SetActive(false);
            color = 0;
        }
    }

    /// <summary>
    /// Reflects a point through the object's position: result = 2·centre − point. With the centre
    /// at (0,0,0), (1,2,0) becomes (−1,−2,0).
    /// </summary>
    private Vector3 InverseVector(Vector3 vector3, GameObject obj)
    {
        var center = obj.transform.position;
        var inverseVector = vector3 - center;
        inverseVector *= -1;
        inverseVector += center;
        return inverseVector;
    }

    /// <summary>
    /// Builds points spaced evenly around a circle at twice the centre's z. The radius is scaled by
    /// the sine of the angle between forward and the hit-to-mirror axis.
    /// </summary>
    private Vector3[] CirclePoints(int points, float radius, Vector3 center)
    {
        Vector3[] pointArr = new Vector3[points];
        // Step between points: with 4 points it is π/2, giving angles 0, π/2, π and 3π/2. With
        // points = 0 the loop never runs and an empty array comes back.
        float deltaAngle = (2 * Mathf.PI) / points;

        for (int i = 0; i < points; i++)
        {
            float angle = deltaAngle * i;
            // Depends only on hitPoint and hitPointReverse, so it has the same value on every pass
            // of the loop.
            float angleR = Vector3.Angle(Vector3.forward, -1 * 3 * (hitPointReverse - hitPoint));
            float x = center.x + radius * Mathf.Sin(angleR) * Mathf.Cos(angle);
            float y = center.y + radius * Mathf.Sin(angleR) * Mathf.Sin(angle);
            Vector3 pos = new Vector3(x, y, center.z * 2);
            pointArr[i] = pos;
        }
        return pointArr;
    }

    /// <summary>
    /// Sets a uniform scale by lerping from zero to maxLimit. time is clamped to 0..1, so time =
    /// 0.5 gives half of maxLimit on each axis.
    /// </summary>
    private void IncreaseBallSize(float maxLimit, GameObject ball, float time)
    {
        ball.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(maxLimit, maxLimit, maxLimit), time);
    }
    /// <summary>
    /// Grows the scale by time·deltaTime per call while all three axes are under the limit. The
    /// last step can pass the limit by up to one step.
    /// </summary>
    private void IncreaseBallSizeUpdate(float maxLimit, GameObject ball, float time)
    {
        float step = time * Time.deltaTime;

        // The test is done per call, so the object has to be passed every frame for the growth to
        // continue.
        if (ball.transform.localScale.x < maxLimit && ball.transform.localScale.y < maxLimit && ball.transform.localScale.z < maxLimit)
        {
            ball.transform.localScale += new Vector3(step, step, step);
        }
    }
    /// <summary>
    /// Shrinks the scale by time·deltaTime per call while all axes are above minLimit. It also
    /// moves the ball toward ballObject on each axis separately.
    /// </summary>
    private void DecreaseBallSizeUpdate(float minLimit, GameObject ball, float time)
    {
        float step = time * Time.deltaTime;

        if (ball.transform.localScale.x > minLimit && ball.transform.localScale.y > minLimit && ball.transform.localScale.z > minLimit)
        {
            ball.transform.localScale -= new Vector3(step, step, step);
        }

        if (ball != null)
        {
            // The move per axis is 5·step·deltaTime, and step already includes deltaTime. With
            // time 1 and deltaTime 0.02, step is 0.02 and the ball moves 0.002 units. On an axis
            // where the positions are equal, the else branch pushes the ball in the positive
            // direction.
            if (ball.transform.position.x > ballObject.transform.position.x)
            {
                ball.transform.position = new Vector3(ball.transform.position.x - 5 * step * Time.deltaTime, ball.transform.position.y, ball.transform.position.z);

            }
            else
            {
                ball.transform.position = new Vector3(ball.transform.position.x + 5 * step * Time.deltaTime, ball.transform.position.y, ball.transform.position.z);
            }
            if (ball.transform.position.y > ballObject.transform.position.y)
            {
                ball.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y - 5 * step * Time.deltaTime, ball.transform.position.z);

            }
            else
            {
                ball.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y + 5 * step * Time.deltaTime, ball.transform.position.z);
            }
            if (ball.transform.position.z > ballObject.transform.position.z)
            {
                ball.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, ball.transform.position.z - 5 * step * Time.deltaTime);

            }
            else
            {
                ball.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, ball.transform.position.z + 5 * step * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Yaws the object by angleRot away from the side where the mirrored hit point lies. A mirrored
    /// x of exactly 0 leaves the rotation as it was, and releasing resets it to identity.
    /// </summary>
    private void BallRotationUpdate(GameObject ball)
    {
        if (press)
        {
            if (hitPointReverse.x > 0)
            {
                ball.transform.localRotation = Quaternion.Euler(0, -angleRot, 0);
            }
            if (hitPointReverse.x < 0)
            {
                ball.transform.localRotation = Quaternion.Euler(0, angleRot, 0);
            }
        }
        else
        {
            ball.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    /// <summary>
    /// The paired flags make each state switch happen only once per press or release. Pressing
    /// clears the down flag and releasing clears the up flag. The down flags start true, so no
    /// reverse Play fires before the first press.
    /// </summary>
    public bool startUpCycle1,  startUpCycle2, startUpCycle3, startUpCycle4, startUpCycle5;
    public bool startDownCycle1 = true, startDownCycle2 = true, startDownCycle3 = true, startDownCycle4 = true, startDownCycle5 = true;

    /// <summary>
    /// Set 1: shows the rainbow and the narval, fades rainbow sprites by color, and moves the
    /// narval between paired animator states as press changes.
    /// </summary>
    private void StartBallAnimationSet1()
    {
        rainbow.SetActive(true);
        narval.SetActive(true);
        if (press)
        {
            // The state is read before any Play call this frame, so it reflects what the animator
            // was already running.
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            this.music.GetComponent<music>().Increaser();
            startDownCycle1 = false;
            // The forward switch waits until color has reached 1, which takes about one second of
            // holding from 0. Because the up flag stays false until then, the switch happens on
            // the first frame color reaches 1.
            if (color >= 1f)
            {
                if (stateInfo.IsName("anim_2 2"))
                {
                    if (!startUpCycle1)
                    {
                        // normalizedTime counts finished loops in its whole part, so any value of
                        // 1 or more resumes the forward state from its start.
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1)
                        {
                            timeAnim = 0;
                        }
                        narvalAnimator.Play("anim_2", -1, timeAnim);
                        startUpCycle1 = true;
                    }

                }
                else
                {
                    if (stateInfo.IsName("anim_3 1"))
                    {
                        if (!startUpCycle1)
                        {
                            float timeAnim = stateInfo.normalizedTime;
                            if (timeAnim >= 1)
                            {
                                timeAnim = 0;
                            }
                            narvalAnimator.Play("anim_3", -1, timeAnim);
                            startUpCycle1 = true;
                        }
                    }
                    else
                    {
                        // Neither paired state is playing, so Play("anim_2") is called every frame
                        // until the state info reports anim_2. Only then is the flag set.
                        if (!startUpCycle1)
                        {
                            narval.GetComponent<Animator>().Play("anim_2");
                            if (stateInfo.IsName("anim_2"))
                            {
                                startUpCycle1 = true;
                            }
                        }
                    }
                    
                }
            }
            // color climbs to about 1 + deltaTime at most; it is used directly as the sprite
            // alpha.
            if (color <= 1)
            {
                color += Time.deltaTime;
            }
        }
        else
        {
            // Released branch: the reverse switch only fires if color is still at least 1. A
            // release before the fade-in finished lets color drop without any reverse state
            // change.
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            this.music.GetComponent<music>().Decreaser();
            startUpCycle1 = false;
            if (color >= 1)
            {
                if (stateInfo.IsName("anim_2"))
                {
                    if (!startDownCycle1)
                    {
                        // The reverse state starts at 1 − t: leaving the forward state at t = 0.3
                        // starts it at 0.7, and a finished or looped clip clamps to 1 and starts
                        // it at 0.
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1f)
                        {
                            timeAnim = 1;
                        }
                        narvalAnimator.Play("anim_2 2", -1, 1 - timeAnim);
                        startDownCycle1 = true;
                    }
                    
                }
                else 
                {
                    if (stateInfo.IsName("anim_3"))
                    {
                        if (!startDownCycle1)
                        {
                            float timeAnim = stateInfo.normalizedTime;
                            if (timeAnim >= 1f)
                            {
                                timeAnim = 1;
                            }
                            narvalAnimator.Play("anim_3 1", -1, 1 - timeAnim);
                            startDownCycle1 = true;
                        }
                        
                    }
                    else
                    {
                        // Fallback for a release while the narval is in neither forward state.
                        if (!startDownCycle1)
                        {
                            narval.GetComponent<Animator>().Play("crazy_1 1");
                            startDownCycle1 = true;
                        }
                        
                    }
                }
            }
            // color can end just below 0; assigning it as alpha yields a fully transparent sprite.
            if (color >= 0)
            {
                color -= Time.deltaTime;
            }
            // While narvalScript.start is true, "side" is played again on every released frame and
            // overrides the reverse state chosen above.
            if (narval.GetComponent<narvalScript>().start)
            {
                narval.GetComponent<Animator>().Play("side");
            }
        }
        // Every sprite tagged "rainbow" is looked up again each frame, and its alpha is set from
        // color with its RGB unchanged.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("rainbow"))
        {
            var col = item.GetComponent<SpriteRenderer>().color;
            col.a = color;
            item.GetComponent<SpriteRenderer>().color = col;
        }
    }
    /// <summary>
    /// Set 2: like set 1 but also shows the candy rain. It uses the crazy_3 pair and changes candy
    /// particle lifetimes.
    /// </summary>
    private void StartBallAnimationSet2()
    {
        rainbow.SetActive(true);
        candyRain.SetActive(true);
        narval.SetActive(true);
        // candy1 always gets lifetime 0. candy2 is set to 5 on every frame, and the released
        // branch then sets it back to 0 in the same frame, so only pressed frames leave new candy2
        // particles with lifetime 5.
        var mainCandy1 = candy1.main;
        mainCandy1.startLifetime = 0;

        var mainCandy2 = candy2.main;
        mainCandy2.startLifetime = 5;
        if (press)
        {
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            this.music.GetComponent<music>().Increaser();
            startDownCycle2 = false;
            if (color >= 1f)
            {
                if (stateInfo.IsName("crazy_3 0"))
                {
                    if (!startUpCycle2)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1)
                        {
                            timeAnim = 0;
                        }
                        narvalAnimator.Play("crazy_3", -1, timeAnim);
                        startUpCycle2 = true;
                    }
                    
                }
                else
                {
                    if (!startUpCycle2)
                    {
                        narval.GetComponent<Animator>().Play("crazy_3");
                        startUpCycle2 = true;
                    }
                }
            }
            if (color <= 1)
            {
                color += Time.deltaTime;
            }
        }
        else
        {
            // With no paired state playing, the released branch jumps straight to the reverse
            // state from its start.
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            mainCandy1 = candy1.main;
            mainCandy1.startLifetime = 0;

            mainCandy2 = candy2.main;
            mainCandy2.startLifetime = 0;
            this.music.GetComponent<music>().Decreaser();
            startUpCycle2 = false;
            if (color >= 1)
            {
                if (stateInfo.IsName("crazy_3"))
                {
                    if (!startDownCycle2)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1f)
                        {
                            timeAnim = 1;
                        }
                        narvalAnimator.Play("crazy_3 0", -1, 1 - timeAnim);
                        startDownCycle2 = true;
                    }
                    
                }
                else
                {
                    if (!startDownCycle2)
                    {
                        narval.GetComponent<Animator>().Play("crazy_3 0");
                        startDownCycle2 = true;
                    }
                }
            }
            if (color >= 0)
            {
                color -= Time.deltaTime;
            }

        }
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("rainbow"))
        {
            var col = item.GetComponent<SpriteRenderer>().color;
            col.a = color;
            item.GetComponent<SpriteRenderer>().color = col;
        }
    }
    /// <summary>
    /// Set 3: shows the spiral and fades the "spiral" sprites by colorB, using the same press and
    /// release pattern with the anim_8_1 pair.
    /// </summary>
    private void StartBallAnimationSet3() // radugaSpiral
    {
        var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
        rainbowSpiral.SetActive(true);
        narval.SetActive(true);
        if (press)
        {
            this.music.GetComponent<music>().Increaser();
            startDownCycle3 = false;
            // The state info is read once at the top of this method, before either branch can call
            // Play.
            if (colorB >= 1f)
            {
                if (stateInfo.IsName("anim_8_1 0"))
                {
                    if (!startUpCycle3)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1)
                        {
                            timeAnim = 0;
                        }
                        narvalAnimator.Play("anim_8_1", -1, timeAnim);
                        startUpCycle3 = true;
                    }
                    
                }
                else
                {
                    if (!startUpCycle3)
                    {
                        narval.GetComponent<Animator>().Play("anim_8_1");
                        startUpCycle3 = true;
                    }
                }
            }
            if (colorB <= 1)
            {
                colorB += Time.deltaTime;
            }
        }
        else
        {
            this.music.GetComponent<music>().Decreaser();
            startUpCycle3 = false;
            if (colorB >= 1)
            {
                if (stateInfo.IsName("anim_8_1"))
                {
                    if (!startDownCycle3)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1f)
                        {
                            timeAnim = 1;
                        }
                        narvalAnimator.Play("anim_8_1 0", -1, 1 - timeAnim);
                        startDownCycle3 = true;
                        
                    }
                    
                }
                else
                {
                    if (!startDownCycle3)
                    {
                        narval.GetComponent<Animator>().Play("anim_8_1 0");
                        startDownCycle3 = true;
                    }
                }
            }
            if (colorB >= 0)
            {
                colorB -= Time.deltaTime;
            }
        }
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("spiral"))
        {
            var col = item.GetComponent<SpriteRenderer>().color;
            col.a = colorB;
            item.GetComponent<SpriteRenderer>().color = col;
        }
    }
    /// <summary>
    /// Set 4: does no fading. The forward switch waits for maskPos.animationEnd, and on release it
    /// plays the mask's reverse animation once.
    /// </summary>
    private void StartBallAnimationSet4()
    {
        
        narval.SetActive(true);
        if (press)
        {
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            this.music.GetComponent<music>().Increaser();
            startDownCycle4 = false;
            // The up flag is also tested here, so after the first forward switch the mask
            // component is not checked again during this press.
            if (!startUpCycle4 && mask.GetComponent<maskPos>().animationEnd)
            {
                if (stateInfo.IsName("anim_6_space 0"))
                {
                    if (!startUpCycle4)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1)
                        {
                            timeAnim = 0;
                        }
                        narvalAnimator.Play("anim_6_space", -1, timeAnim);
                        startUpCycle4 = true;
                    }
                }
                else 
                {
                    if (stateInfo.IsName("anim_6_space_2 1"))
                    {
                        if (!startUpCycle4)
                        {
                            float timeAnim = stateInfo.normalizedTime;
                            if (timeAnim >= 1)
                            {
                                timeAnim = 0;
                            }
                            narvalAnimator.Play("anim_6_space_2", -1, timeAnim);
                            startUpCycle4 = true;
                        }
                    }
                    else
                    {
                        if (!startUpCycle4)
                        {
                            narvalAnimator.Play("anim_6_space");
                            startUpCycle4 = true;
                        }
                       
                    }
                }
                
            }
            
            // Space is switched on every pressed frame and is not switched off on release here.
            // Only Update's cleanup hides it when ballIndex is not 4.
            Space.SetActive(true);
            // Re-arms the one-time mask reversal for the next release.
            onceForSpace = false;
        }
        else
        {
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            this.music.GetComponent<music>().Decreaser();
            startUpCycle4 = false;
            if (stateInfo.IsName("anim_6_space"))
            {
                if (!startDownCycle4)
                {
                    float timeAnim = stateInfo.normalizedTime;
                    if (timeAnim >= 1f)
                    {
                        timeAnim = 1;
                    }
                    narvalAnimator.Play("anim_6_space 0", -1, 1 - timeAnim);
                    startDownCycle4 = true;
                }

            }
            else
            {
                if (stateInfo.IsName("anim_6_space_2"))
                {
                    if (!startDownCycle4)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1f)
                        {
                            timeAnim = 1;
                        }
                        narvalAnimator.Play("anim_6_space_2 1", -1, 1 - timeAnim);
                        startDownCycle4 = true;
                    }
                }
                else
                {
                    if (!startDownCycle4)
                    {
                        narval.GetComponent<Animator>().Play("Anim_6_space_3 0");
                        startDownCycle4 = true;
                    }
                   
                }
            }
            // Fires once per release, and only on a frame where narvalScript.start is true. The
            // mask starts at 1 minus the narval state's progress, so a narval at 0.25 starts
            // MaskReverse at 0.75.
            if (narval.GetComponent<narvalScript>().start && !onceForSpace)
            {
                float timeAnim = stateInfo.normalizedTime;
                if (timeAnim >= 1f)
                {
                    timeAnim = 1;
                }
                mask.GetComponent<Animator>().Play("MaskReverse", -1, 1 - timeAnim);
                onceForSpace = true;
            }
        }
    }
    /// <summary>
    /// Set 5: shows the spiral and the Xmas object and fades "spiral" sprites by colorF. While
    /// pressed, the three Xmas candy systems get lifetime 5, and 0 while released.
    /// </summary>
    private void StartBallAnimationSet5()
    {
        rainbowSpiral.SetActive(true);
        Xmas.SetActive(true);
        narval.SetActive(true);
        if (press)
        {
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            this.music.GetComponent<music>().Increaser();
            // Set on every frame rather than once per change, so the lifetime always follows the
            // current press state.
            var mainCandy1 = candyXmas1.main;
            mainCandy1.startLifetime = 5;

            var mainCandy2 = candyXmas2.main;
            mainCandy2.startLifetime = 5;

            var mainCandy3 = candyXmas3.main;
            mainCandy3.startLifetime = 5;
            startDownCycle5 = false;
            if (colorF >= 1f)
            {
                if (stateInfo.IsName("anim_7_new_year_1 0"))
                {
                    if (!startUpCycle5)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1)
                        {
                            timeAnim = 0;
                        }
                        narvalAnimator.Play("anim_7_new_year_1", -1, timeAnim);
                        startUpCycle5 = true;
                    }
                    
                }
                else
                {
                    if (!startUpCycle5)
                    {
                        narval.GetComponent<Animator>().Play("anim_7_new_year_1");
                        startUpCycle5 = true;
                    }
                }
            }
            if (colorF <= 1)
            {
                colorF += Time.deltaTime;
            }
        }
        else
        {
            var stateInfo = narvalAnimator.GetCurrentAnimatorStateInfo(0);
            // Zero lifetime on all three systems makes particles emitted after release disappear
            // at once.
            var mainCandy1 = candyXmas1.main;
            mainCandy1.startLifetime = 0;

            var mainCandy2 = candyXmas2.main;
            mainCandy2.startLifetime = 0;

            var mainCandy3 = candyXmas3.main;
            mainCandy3.startLifetime = 0;
            this.music.GetComponent<music>().Decreaser();
            startUpCycle5 = false;
            if (colorF >= 1)
            {
                if (stateInfo.IsName("anim_7_new_year_1"))
                {
                    if (!startDownCycle5)
                    {
                        float timeAnim = stateInfo.normalizedTime;
                        if (timeAnim >= 1f)
                        {
                            timeAnim = 1;
                        }
                        narvalAnimator.Play("anim_7_new_year_1 0", -1, 1 - timeAnim);
                        startDownCycle5 = true;
                    }
                    
                }
                else
                {
                    if (!startDownCycle5)
                    {
                        narval.GetComponent<Animator>().Play("anim_7_new_year_1 0");
                        startDownCycle5 = true;
                    }

                }
            }
            if (colorF >= 0)
            {
                colorF -= Time.deltaTime;
            }

        }
        // Set 3 uses the same "spiral" sprites. Only one set runs per frame, so the alpha comes
        // from colorF here and from colorB there.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("spiral"))
        {
            var col = item.GetComponent<SpriteRenderer>().color;
            col.a = colorF;
            item.GetComponent<SpriteRenderer>().color = col;
        }
    }
    /// <summary>
    /// Pausing drops the press, so when play resumes Update lets the ball grow back and runs the
    /// released branch of the active set.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == true)
        {
            press = false;
        }
    }
}
