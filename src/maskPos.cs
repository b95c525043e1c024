/*
 * Each method sets all three flags to a fixed pattern; AnimStart sets both animationStart and
 * animationContinue.
 */
using UnityEngine;

public class maskPos : MonoBehaviour {

	public bool animationStart;
	public bool animationContinue;
	public bool animationEnd;
	public void AnimStart(){
		animationStart = true;
		animationContinue = true;
		animationEnd = false;
	}
	public void AnimContinue(){
		animationStart = false;
		animationContinue = true;
		animationEnd = false;
	}
	public void AnimEnd(){
		animationStart = false;
		animationContinue = false;
		animationEnd = true;
	}
}
