using UnityEngine;

public class deleteOnLaunch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes its own object on its first frame in the running scene.
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
