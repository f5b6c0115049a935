/*
 * Runs the checkout queue. When the shared currentItems list drops to minNumberOfItems, it counts
 * a client, raises the static fuckupLvl, and starts spawn. spawn opens the drawer, advances every
 * customer, then adds a separator, a new customer and weighted random items from three resource
 * folders. bipableObject.check removes items through recalculateList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class itemList : MonoBehaviour {

	public static List<GameObject> currentItems = new List<GameObject>();

	public float minNumberOfItems = 3;
	public float maxNumberOfItems = 7;

	public static GameObject[] normalItems;
	public static GameObject[] midItems;
	public static GameObject[] maxItems;

	bool spawnInProgress;

	public Transform separator;
	Transform separatorSpawn;

	public float nbCLients = 0;
	public float nbClientsForMaxFuckup = 20;

	float probaNorm = 10;
	float probaMid = 0; //max 10
	float probaMax = 0; //max 10

	public static float fuckupLvl = 0;

	public Transform cutie;
	Transform cutieSpawn;

	// Use this for initialization
	void Start () {
		normalItems = Resources.LoadAll<GameObject>("normal");
		midItems = Resources.LoadAll<GameObject>("midFuckup");
		maxItems = Resources.LoadAll<GameObject>("maxFuckup");
		separatorSpawn = GameObject.Find("spawnerSeparators").transform;
		cutieSpawn = GameObject.Find("cutieSpawn").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// StartCoroutine runs spawn up to its first yield, and spawnInProgress is set before that
		// yield, so the next frame cannot start a second spawn.
		if(currentItems.Count <= minNumberOfItems && !spawnInProgress){
			nbCLients ++;
			fuckupLvl = nbCLients/nbClientsForMaxFuckup; 
			// probaMid rises from 0 at fuckupLvl 0.2 to 10 at 0.7, and probaMax from 0 at 0.5 to
			// 10 at 1.0. For example, 8 of 20 clients gives fuckupLvl 0.4, probaMid 4 and probaMax
			// 0.
			probaMid = Mathf.Min(Mathf.Max(2 * (fuckupLvl - 0.2f), 0), 1)*10;
			probaMax = Mathf.Min(Mathf.Max(2 * (fuckupLvl - 0.5f), 0), 1)*10;
			// With 3 items left and a maximum of 7, four are spawned.
			StartCoroutine("spawn", maxNumberOfItems - currentItems.Count);
		}
	}

	IEnumerator spawn(float _nbItemsToAdd){
		Debug.Log("CA--TCHING");

		if(Time.time>1){GameObject.Find("caisseTiroir").GetComponent<cashier>().dropBucks();}

		foreach(cutieScript _cutie in FindObjectsOfType<cutieScript>()){
			_cutie.advance();
		}
		
		spawnInProgress = true;
		yield return new WaitForSeconds(2);
		Instantiate(separator, separatorSpawn.position, Quaternion.identity);
		Instantiate(cutie, cutieSpawn.position, Quaternion.Lerp(Random.rotation, Quaternion.identity, 0.95f));
		while(_nbItemsToAdd > 0){
			yield return new WaitForSeconds(1.3f);
			// With weights 10, 4 and 0, a draw in [0, 14] up to 10 gives a normal item, and one
			// above 10 gives a mid item.
			float _rndm = Random.Range(0, (probaMax+probaMid+probaNorm));
			GameObject _newItem;
			if(_rndm <= probaNorm){
				_newItem =  Instantiate(normalItems[Random.Range(0, normalItems.Length)], transform.position, Random.rotation) as GameObject;
				
			}else if(_rndm <= probaNorm + probaMid){
				_newItem =  Instantiate(midItems[Random.Range(0, midItems.Length)], transform.position, Random.rotation) as GameObject;
				
			}else{
				_newItem =  Instantiate(maxItems[Random.Range(0, maxItems.Length)], transform.position, Random.rotation) as GameObject;
			}
			currentItems.Add(_newItem);
			_nbItemsToAdd--;
		}
		spawnInProgress = false;
	}

	public static void recalculateList(GameObject _obj){
		currentItems.Remove(_obj);
		Debug.Log("removed item");
	}
}
