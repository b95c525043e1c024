/*
 * Animates a linked object, protege, that grows and moves outward when hit and shrinks back on
 * release, and spreads that growth to neighbouring balls through trigger contacts. OnRaycastHit
 * and OnPressOut only set flags; Update turns increase and decrease into per-frame scale and
 * position changes. OnTriggerEnter finds the colliderSphere object whose protege matches the
 * touching mini sphere. Based on that object's tier flag, it starts this ball one tier further,
 * with a larger random scaleMax per tier.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class ballRaycastHit : MonoBehaviour
{
    public GameObject protege;
    /// <summary>
    /// Captured in Start as the rest position, and also the base for the pushed-out position, 1.1
    /// times farther from the parent origin.
    /// </summary>
    public Vector3 origPos;

    public bool startChain;
    public bool startChainL2;
    public bool startLastOne;
    public bool centralBall;
    public bool whereCollide;
    public bool lastBall;
    public bool increase;
    public bool decrease;
    public bool state;

    public float scaleO;
    public float scale;
    /// <summary>
    /// Grow rate per second; shrinking runs at twice this rate. With 1 and the 0.3 limit, growth
    /// from 0 takes about 0.3 seconds.
    /// </summary>
    public float scaleSpeed = 1f;
    public float scaleMax = 0.3f;

    public void Start()
    {
        origPos = protege.transform.localPosition;
        protege.transform.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// whereCollide marks the ball as active; this blocks further chain triggers and lets the
    /// shrink in Update run.
    /// </summary>
    public void OnRaycastHit()
    {
        whereCollide = true;
        increase = true;
    }

    /// <summary>
    /// Resets every chain flag and the default limit, then starts shrinking; a ball never hit, with
    /// whereCollide false, is left unchanged.
    /// </summary>
    public void OnPressOut()
    {
        scaleMax = 0.3f;
        lastBall = false;
        increase = false;
        startChain = false;
        startChainL2 = false;
        centralBall = false;
        startLastOne = false;
        decrease = true;
    }

    void Update()
    {
        if (increase)
        {
            decrease = false;
            if (centralBall)
            {
                if (protege.GetComponent<MeshRenderer>().enabled == true)
                    protege.GetComponent<MeshRenderer>().enabled = false;
            }
            if (scale < scaleMax)
            {
                scale = scale + scaleSpeed * Time.deltaTime;
            }
            else
            {
                // Growth stops on the first frame scale reaches scaleMax, possibly overshooting by
                // one step, and the protege is then pushed outward.
                increase = false;
                protege.transform.localPosition = 1.1f * origPos;
            }
            if (!lastBall)
                protege.transform.localScale = new Vector3(scale, scale, scale);
            // The last ball of a chain is drawn 0.02 larger than its tracked scale.
            if (lastBall)
                protege.transform.localScale = new Vector3(scale + 0.02f, scale + 0.02f, scale + 0.02f);
        }

        if (decrease)
        {
            if (increase)
            {
                increase = false;
            }
            if (whereCollide)
            {
                protege.transform.localPosition = origPos;
                if (scale >= 0)
                {
                    scale = scale - scaleSpeed * 2 * Time.deltaTime;
                }
                else
                {
                    // Once scale drops below zero the ball resets: scale is pinned to 0, the mesh
                    // is shown, and whereCollide is cleared so the ball can be hit again.
                    decrease = false;
                    protege.GetComponent<MeshRenderer>().enabled = true;
                    scale = 0;
                    whereCollide = false;
                    state = false;
                }
                protege.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each loop scans all colliderSphere objects for the one whose protege has the touching
        // object's name, so protege names must be unique. The loops run in tier order, and each
        // sets whereCollide through OnRaycastHit, so at most one tier applies per contact. The
        // tiers give scaleMax ranges of 0.16 to 0.21, then 0.21 to 0.27, then 0.23 to 0.25.
        if (other.gameObject.CompareTag("miniSphere"))
        {
            foreach (GameObject lvl in GameObject.FindGameObjectsWithTag("colliderSphere"))
            {
                if (lvl.GetComponent<ballRaycastHit>().protege.name.Equals(other.gameObject.name))
                {
                    if (lvl.GetComponent<ballRaycastHit>().startChain == true)
                    {
                        if (whereCollide == false)
                        {
                            scaleMax = 0.16f + Random.Range(0, 0.05f);
                            startChainL2 = true;
                            OnRaycastHit();
                        }
                    }
                }
            }
            foreach (GameObject lvl in GameObject.FindGameObjectsWithTag("colliderSphere"))
            {
                if (lvl.GetComponent<ballRaycastHit>().protege.name.Equals(other.gameObject.name))
                {
                    if (lvl.GetComponent<ballRaycastHit>().startChainL2 == true)
                    {
                        if (whereCollide == false)
                        {
                            scaleMax = 0.21f + Random.Range(0, 0.06f);
                            startLastOne = true;
                            OnRaycastHit();
                        }
                    }
                }
            }
            foreach (GameObject lvl in GameObject.FindGameObjectsWithTag("colliderSphere"))
            {
                if (lvl.GetComponent<ballRaycastHit>().protege.name.Equals(other.gameObject.name))
                {
                    if (lvl.GetComponent<ballRaycastHit>().startLastOne == true)
                    {
                        if (whereCollide == false)
                        {
                            Debug.Log("last" + lvl.GetComponent<ballRaycastHit>().protege.name);
                            scaleMax = 0.23f + UnityEngine.Random.Range(0, 0.02f);
                            OnRaycastHit();
                            lastBall = true;
                            // Clearing startLastOne everywhere ends the chain after the first ball
                            // that reaches the last tier.
                            foreach (GameObject lvl2 in GameObject.FindGameObjectsWithTag("colliderSphere"))
                            {
                                lvl2.GetComponent<ballRaycastHit>().startLastOne = false;
                            }

                        }
                    }
                }
            }
        }

    }
    private void OnTriggerStay(Collider other)
    {

    }
    private void OnTriggerExit(Collider other)
    {
    }
}
