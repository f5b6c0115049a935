/*
 * Drives one customer figure. At start it picks random meshes, and odd heads become possible as
 * itemList.fuckupLvl grows. Each frame it slides along x toward the target for currentState and
 * pulses its width. advance moves it from inLine to paying, and any later call sets goAway, where
 * it is destroyed once past x -16.5.
 */
using UnityEngine;

public class cutieScript : MonoBehaviour {

	public Mesh[] normHeads;
	public Mesh[] normBodies;

	public Mesh[] fukHeads;


	public string currentState = "inLine";

	// Use this for initialization
	void Start () {
		Debug.Log ("fuckup cutie " + itemList.fuckupLvl);
		// Random.Range(0, fuckupLvl) can exceed 0.5 only when fuckupLvl is above 0.5. For example,
		// at 1.0 the chance is one half.
		if(Random.Range(0f, itemList.fuckupLvl) > 0.5f ) {
			transform.Find("body").GetComponent<MeshFilter>().mesh = normBodies[Random.Range(0, normBodies.Length)];
			transform.Find("head").GetComponent<MeshFilter>().mesh = fukHeads[Random.Range(0, fukHeads.Length)];
		}
		else{
			transform.Find("body").GetComponent<MeshFilter>().mesh = normBodies[Random.Range(0, normBodies.Length)];
			transform.Find("head").GetComponent<MeshFilter>().mesh = normHeads[Random.Range(0, normHeads.Length)];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(currentState == "inLine"){
			// Using deltaTime as the lerp factor covers a fraction of the remaining gap each
			// frame, so x approaches 6.8 without overshooting.
			transform.position = Vector3.Lerp(transform.position, new Vector3(6.8f, transform.position.y,transform.position.z), Time.deltaTime*1);
		}else if(currentState == "paying"){
			transform.position = Vector3.Lerp(transform.position, new Vector3(0, transform.position.y,transform.position.z), Time.deltaTime*1);
		}else{
			transform.position = Vector3.Lerp(transform.position, new Vector3(-16.8f, transform.position.y,transform.position.z), Time.deltaTime*1);
			if(transform.position.x<-16.5f){
				Destroy(gameObject);
			}
		}
		transform.localScale = new Vector3(1f + 0.05f * Mathf.Sin(Time.time) , 1f, 1f);
	}

	public void advance(){
		if(currentState == "inLine"){
			currentState = "paying";
		}else{
			currentState = "goAway";
		}
	}
}
