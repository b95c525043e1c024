/*
 * Only logs a message when OnRaycastHit is invoked on this object.
 */
using UnityEngine;

public class BallInput : MonoBehaviour
{
    public void OnRaycastHit()
    {
        Debug.Log("OnRaycast");
    }
}
