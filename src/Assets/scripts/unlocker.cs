using UnityEngine;

public class unlocker : MonoBehaviour {

	Vector3 iniPos;
	public float highestPos = -0.5f;
	public float lowestPos = -2;

	// Use this for initialization
	void Start () {
		iniPos = transform.position;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Height swings between highestPos and lowestPos about every 12.6 s; x and z stay fixed.
		transform.position =new Vector3(iniPos.x, Mathf.Lerp(highestPos, lowestPos, 0.5f*(Mathf.Sin(Time.time/2)+1)), iniPos.z);
	}
}
