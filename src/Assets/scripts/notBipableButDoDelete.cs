/*
 * Handles an item that is moved like bipableObject but never scanned. Below y -40 it is destroyed
 * if delete is set, and otherwise reset to the fixed point. Touching "tapisRoulant" pushes it
 * along negative x.
 */
using UnityEngine;

public class notBipableButDoDelete : MonoBehaviour {

	public bool delete = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y < -40){
			if(delete){
				Destroy(gameObject);
			}else{
				transform.position = new Vector3(3, 15, 5.6f);
				rigidbody.velocity = Vector3.zero;
			}
		}
	}

	void OnCollisionStay(Collision collisionInfo){
		if(collisionInfo.collider.tag == "tapisRoulant"){
			Debug.Log("rollrollroll");
			rigidbody.AddForceAtPosition(- Vector3.right *30, collisionInfo.contacts[0].point);
		}
	}
}
