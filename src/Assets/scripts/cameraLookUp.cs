/*
 * Eases the camera toward the look-up rotation while the mouse is in the top tenth of the screen,
 * and toward the look-down rotation otherwise. Holding Escape for more than one second quits.
 */
using UnityEngine;

public class cameraLookUp : MonoBehaviour {

	public Transform camLookUpValues;
	public Transform camLookDownValues;

	float timeScape = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.mousePosition.y > Screen.height - 0.1f*Screen.height){
			transform.rotation = Quaternion.Lerp(transform.rotation, camLookUpValues.rotation, 5*Time.deltaTime);
		}else{
			transform.rotation = Quaternion.Lerp(transform.rotation, camLookDownValues.rotation, 7*Time.deltaTime);
		}

		if(Input.GetKey(KeyCode.Escape)){
			timeScape += Time.deltaTime;
			if(timeScape > 1){
				Application.Quit();
			}
		}else if(timeScape > 0){
			timeScape = 0;
		}
	}
}
