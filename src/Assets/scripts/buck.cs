using UnityEngine;

public class buck : MonoBehaviour {

	public Mesh[] buckMeshes;

	// Use this for initialization
	void Start () {
		int _rnd = Random.Range(0, buckMeshes.Length);
		GetComponent<MeshFilter>().sharedMesh = buckMeshes[_rnd];
	}
}
