/*
 * Scans upward each frame for a collider tagged "barcode". On a hit it marks the parent
 * bipableObject checked, shows the text, and plays the halo and a beep with a slightly varied
 * pitch. The stopWaiting coroutine then sets waitABit, which blocks further scans for 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

public class barcodeChecker : MonoBehaviour {

	RaycastHit hit;
	ParticleSystem subtleFeedback;
	bool waitABit = false;

	int layermask;

	// Use this for initialization
	void Start () {
		subtleFeedback = GameObject.Find("m_scanHalo").GetComponent<ParticleSystem>();
		layermask = 512;
		// Inverting 512, which is bit 9, makes the cast hit every layer except layer 9.
		layermask = ~layermask;
	}
	
	// Update is called once per frame
	void Update () {
		if(!waitABit && Physics.SphereCast(transform.position, 0.6f, Vector3.up, out hit, 0.1f, layermask)) { 
			if(hit.collider.tag == "barcode"){
				hit.collider.GetComponentInParent<bipableObject>().check();
				GameObject.Find("_THE_TEXT").GetComponent<textScript>().displayText();
				subtleFeedback.Play();
				Debug.Log ("BEEP BOP");
				audio.pitch = Random.Range(0.9f, 1.1f);
				audio.Play();

				StartCoroutine("stopWaiting");
			}
		}
	}

	IEnumerator stopWaiting(){
		waitABit = true;
		yield return new WaitForSeconds(0.7f);
		waitABit = false;
	}
}
