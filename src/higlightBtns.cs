/*
 * Lights up a rating row of stars. HiglightOn gives the first btnNumber stars secondState and the
 * rest firstState.
 */
using UnityEngine;
using UnityEngine.UI;

public class higlightBtns : MonoBehaviour {

	public int btnNumber;
	public Sprite firstState;
	public Sprite secondState;
	public GameObject[] stars;
	/// <summary>
	/// Uses stars[0] to stars[4], so the array needs at least five entries. A btnNumber outside 1
	/// to 5 changes nothing. For example, btnNumber 3 lights stars 0 to 2 and resets stars 3 and 4.
	/// </summary>
	public void HiglightOn(){
		switch (btnNumber) {
		case 1:
			stars [0].GetComponent<Image> ().sprite = secondState;
			stars [1].GetComponent<Image> ().sprite = firstState;
			stars [2].GetComponent<Image> ().sprite = firstState;
			stars [3].GetComponent<Image> ().sprite = firstState;
			stars [4].GetComponent<Image> ().sprite = firstState;
			break;
		case 2:
			stars [0].GetComponent<Image> ().sprite = secondState;
			stars [1].GetComponent<Image> ().sprite = secondState;
			stars [2].GetComponent<Image> ().sprite = firstState;
			stars [3].GetComponent<Image> ().sprite = firstState;
			stars [4].GetComponent<Image> ().sprite = firstState;
			break;
		case 3:
			stars [0].GetComponent<Image> ().sprite = secondState;
			stars [1].GetComponent<Image> ().sprite = secondState;
			stars [2].GetComponent<Image> ().sprite = secondState;
			stars [3].GetComponent<Image> ().sprite = firstState;
			stars [4].GetComponent<Image> ().sprite = firstState;
			break;
		case 4:
			stars [0].GetComponent<Image> ().sprite = secondState;
			stars [1].GetComponent<Image> ().sprite = secondState;
			stars [2].GetComponent<Image> ().sprite = secondState;
			stars [3].GetComponent<Image> ().sprite = secondState;
			stars [4].GetComponent<Image> ().sprite = firstState;
			break;
		case 5:
			stars [0].GetComponent<Image> ().sprite = secondState;
			stars [1].GetComponent<Image> ().sprite = secondState;
			stars [2].GetComponent<Image> ().sprite = secondState;
			stars [3].GetComponent<Image> ().sprite = secondState;
			stars [4].GetComponent<Image> ().sprite = secondState;
			break;
		}
	}
	/// <summary>
	/// Resets every star, whatever the array length, to firstState.
	/// </summary>
	public void HiglightOff(){

		foreach(GameObject star in stars){
			star.GetComponent<Image> ().sprite = firstState;
		}
	}
}
