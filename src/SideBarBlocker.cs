/*
 * Turns the ball's SphereCollider off or on.
 */
using UnityEngine;

public class SideBarBlocker : MonoBehaviour {

	public GameObject BallControl;
	public void Block () {
		BallControl.GetComponent<SphereCollider>().enabled = false;
	}
	public void UnBlock () {
		BallControl.GetComponent<SphereCollider>().enabled = true;
	}
}
