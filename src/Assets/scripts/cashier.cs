/*
 * Animates the cash drawer when itemList calls dropBucks. The drawer slides down, bills spawn from
 * its first child, and after a pause it slides back.
 */
using UnityEngine;
using System.Collections;

public class cashier : MonoBehaviour {

	Vector3 iniLocalPos;
	public Transform mony;

	// Use this for initialization
	void Start () {
		iniLocalPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void dropBucks(){
		StartCoroutine("dropMonies");
	}

	IEnumerator dropMonies(){
		audio.Play();
		float _startTime = Time.time;
		while(Time.time < _startTime + 0.2f){
			transform.localPosition = new Vector3(iniLocalPos.x, iniLocalPos.y - (Time.time - _startTime)*5*0.8f, iniLocalPos.z);
			yield return new WaitForFixedUpdate();
		}
		_startTime = Time.time;
		// Integer Random.Range(0, 10) gives 0 to 9. So once Time.time passes 30, there is a
		// one-in-ten chance of a 0.7 s burst with one scattered bill every fixed step. Otherwise
		// single bills fall at 0.2 to 0.8 s intervals for 2.2 s.
		if(Random.Range(0, 10) == 0 && Time.time > 30){
			while(Time.time < _startTime + 0.7f){
				Instantiate(mony, transform.GetChild(0).position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), Random.rotation);
				yield return new WaitForFixedUpdate();
			}
		}else{
			while(Time.time < _startTime + 2.2f){
				Instantiate(mony, transform.GetChild(0).position, Random.rotation);
				yield return new WaitForSeconds(Random.Range(0.2f, 0.8f));
			}
		}
		yield return new WaitForSeconds(1.5f);
		_startTime = Time.time;
		while(Time.time < _startTime + 0.2f){
			// Mirrors the drop: the offset shrinks from 0.8 back to 0 over 0.2 s.
			transform.localPosition = new Vector3(iniLocalPos.x, iniLocalPos.y - (1 - (Time.time - _startTime)*5)*0.8f, iniLocalPos.z);
			yield return new WaitForFixedUpdate();
		}
	}
}
