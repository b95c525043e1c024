/*
 * Out deactivates the assigned space object, hiding it and its children.
 */
using UnityEngine;

public class out6 : MonoBehaviour
{
	public GameObject space;

	public void Out()
	{
		space.SetActive (false);
	}
}
