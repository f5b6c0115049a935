/*
 * Destroys its game object timeBeforeDestruct seconds after Start, using a coroutine that waits
 * once.
 */
using UnityEngine;
using System.Collections;

public class selfDestructAfterTime : MonoBehaviour {

	public float timeBeforeDestruct = 50;

	// Use this for initialization
	void Start () {
		StartCoroutine("waitAndBoom");
	}

	IEnumerator waitAndBoom(){
		yield return new WaitForSeconds(timeBeforeDestruct);
		Destroy(gameObject);
	}
}
