/*
 * Each displayText call clears the TextMesh, then after 0.1 s it shows nothing on the first call,
 * "forever..." on the second and "and ever..." after that. iteration counts the calls.
 */
using UnityEngine;
using System.Collections;

public class textScript : MonoBehaviour {

	float iteration = 0;

	TextMesh myTxt;

	// Use this for initialization
	void Start () {
		myTxt = GetComponent<TextMesh>();
	}

	public void displayText(){
		StartCoroutine("texxxxt");
	}

	IEnumerator texxxxt(){
		myTxt.text = string.Empty;

		yield return new WaitForSeconds(0.1f);
		if(iteration == 1){
				myTxt.text = "forever...";
		}else if(iteration >1){
				myTxt.text = "and ever...";
		}
		iteration ++;
	}
}
