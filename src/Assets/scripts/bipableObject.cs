/*
 * Handles a scannable item. At start it attaches a barcode prefab at each transform named
 * "root_barCode". While it touches "tapisRoulant" it is pushed along negative x. check removes it
 * from itemList.currentItems. Below y -40 a checked item is destroyed, and an unchecked one is
 * reset to a fixed point with zero velocity.
 */
using UnityEngine;

public class bipableObject : MonoBehaviour {

	public bool hasBeenChecked = false;
	public Transform barCodePrefab;

	// Use this for initialization
	void Start () {
	
		foreach(Transform atTransform in GetComponentsInChildren<Transform>()){
			if(atTransform.name == "root_barCode"){
				Transform BC = Instantiate(barCodePrefab, atTransform.position, atTransform.rotation) as Transform;
				BC.parent = transform;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y < -40){
			if(hasBeenChecked){
				Destroy(gameObject);
			}else{
				transform.position = new Vector3(3, 15, 5.6f);
				rigidbody.velocity = Vector3.zero;
			}
		}
	}

	public void check(){
		hasBeenChecked = true;
		itemList.recalculateList(gameObject);
	}

	void OnCollisionStay(Collision collisionInfo){
		if(collisionInfo.collider.tag == "tapisRoulant"){
			Debug.Log("rollrollroll");
			rigidbody.AddForceAtPosition(- Vector3.right *30, collisionInfo.contacts[0].point);

		}

	}
}
