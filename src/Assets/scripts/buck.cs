/*
 * Gives each bill a random mesh from buckMeshes when it starts.
 */
using UnityEngine;

public class buck : MonoBehaviour {

	public Mesh[] buckMeshes;

	// Use this for initialization
	void Start () {
		GetComponent<MeshFilter>().sharedMesh = buckMeshes[Random.Range(0, buckMeshes.Length)];
	}
}
