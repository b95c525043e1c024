/*
 * Out hides the assigned space object.
 */
using UnityEngine;

public class out1 : MonoBehaviour {

	public GameObject space;
	public void Out(){
		space.SetActive (false);
	}
}
