/*
 * Each call sets both flags; OnContinueAnim clears both.
 */
using UnityEngine;

public class narvalScript : MonoBehaviour {

	public bool end;
	public bool start;
	public void OnStartAnim(){
			start = true;
			end = false;
	}
	public void OnFinishAnim(){
		start = false;
		end = true;
	}
	public void OnContinueAnim(){
		start = false;
		end = false;
	}
}
