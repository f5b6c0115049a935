/*
 * Lets the player drag a rigidbody with the mouse. OnMouseDown stores the clicked point in local
 * space and raises drag. Each fixed step then pulls that point toward the cursor until the button
 * is released. An object below y -55 is reset to a fixed point.
 */
using UnityEngine;

public class draggableObject : MonoBehaviour {

	bool dragged;

	//Pt d'application de la force
	Vector3 dragFrom = Vector3.zero;
	
	public float force = 1000;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// FixedUpdate is called once per fixed framerate frame
	void FixedUpdate () {
		
		if(dragged)
		{	
			if(!Input.GetMouseButton(0))
			{	
				dragged = false;
				rigidbody.drag = 0;
			}
			
			// The force grows with the gap between the grabbed point and the cursor, projected at
			// the object's z distance from the camera, so it acts like a spring.
			rigidbody.AddForceAtPosition(
				((-transform.TransformPoint(dragFrom)+Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z))))
				*force*Time.fixedDeltaTime,
				transform.TransformPoint(dragFrom));
			Debug.DrawLine(
				transform.TransformPoint(dragFrom),
					Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z))
					,Color.blue);
			
			Debug.DrawLine(transform.TransformPoint(dragFrom),transform.TransformPoint(dragFrom)+2*Vector3.up,Color.green);
			
		}
		if(transform.position.y < -55){
			transform.position = new Vector3(3, 15, 5.6f);
			rigidbody.velocity = Vector3.zero;
		}
	}
	
	void OnMouseDown()
	{
		RaycastHit hit;
		
		Ray r = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		Debug.DrawLine(r.origin,r.origin+r.direction*20, Color.red, 1);
		if(Physics.Raycast(r, out hit, 10))
		{
			// If the ray misses within 10 units, dragFrom keeps its previous value and dragging
			// still starts.
			dragFrom =  transform.InverseTransformPoint(hit.point);
			
		}
		else
		{
			Debug.LogWarning("cannot compute fragForm");
		}
		dragged = true;
		rigidbody.drag = 5;
	}
}
