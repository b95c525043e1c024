/*
 * Shows or hides its own object, and Commit saves inputField's Text under PlayerPrefs key "rate"
 * before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommitPanel : MonoBehaviour {

	public GameObject inputField;
	public void Appear(){
		gameObject.SetActive (true);
	}
	public void Disappear(){
		gameObject.SetActive (false);
	}
	public void Commit(){
		PlayerPrefs.SetString ("rate", inputField.GetComponent<Text> ().text);
		gameObject.SetActive (false);
	}
}
