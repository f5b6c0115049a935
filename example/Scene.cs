// The engine's part: loads the checkout scene (objects, prefabs, resources) and runs the frame loop.
using UnityEngine;

public static class Scene {

	/// <summary>
	/// Builds the whole scene in one pass. Objects passed to Engine.Prefab leave the scene list and
	/// act only as templates that scripts copy with Instantiate. The rest receive Start and the
	/// update messages from the engine.
	/// </summary>
	public static void Load() {
		// Must run first. Each new GameObject adds itself to the static scene list, so without the
		// reset, objects and coroutines from an earlier load would stay live.
		Engine.Reset();
		GameObject cam = Make("Main Camera", 0, 5, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cameraLookUp look = cam.AddComponent<cameraLookUp>();
		look.camLookUpValues = Make("camLookUpValues", 0, 5, -10).transform;
		look.camLookUpValues.rotation = new Quaternion(-0.38f, 0, 0, 0.92f);
		look.camLookDownValues = Make("camLookDownValues", 0, 5, -10).transform;

		GameObject scanner = Make("scanner", 0, -0.75f, 0);
		scanner.AddComponent<AudioSource>();
		scanner.AddComponent<barcodeChecker>();
		Make("m_scanHalo", 0, -0.75f, 0).AddComponent<ParticleSystem>();
		GameObject text = Make("_THE_TEXT", 0, 3, 2);
		text.AddComponent<TextMesh>();
		text.AddComponent<textScript>();

		GameObject belt = Make("tapisRoulant", 5, 0, 0);
		belt.tag = "tapisRoulant";
		belt.layer = 9;
		// The box is 20 by 1 by 4 around (5, 0, 0), so it spans x from -5 to 15 and y from -0.5 to
		// 0.5.
		belt.AddComponent<Collider>().size = new Vector3(20, 1, 4);

		GameObject barCode = Make("barCode", 0, 0, 0);
		barCode.tag = "barcode";
		barCode.AddComponent<Collider>();
		Engine.Prefab(barCode);
		// Resources.LoadAll reads these keys, so each folder yields a single item prefab.
		Resources.folders["normal"] = new Object[] { Item("milk", barCode) };
		Resources.folders["midFuckup"] = new Object[] { Item("oddFruit", barCode) };
		Resources.folders["maxFuckup"] = new Object[] { Item("eyeball", barCode) };

		itemList list = Make("itemList", 10, 0.9f, 0).AddComponent<itemList>();
		Make("spawnerSeparators", 10, 0.9f, 0);
		Make("cutieSpawn", 12, 0, 5);
		GameObject separator = Make("separator", 0, 0, 0);
		separator.AddComponent<notBipableButDoDelete>().delete = true;
		separator.AddComponent<Rigidbody>();
		separator.AddComponent<Collider>();
		list.separator = Engine.Prefab(separator).transform;
		GameObject cutie = Make("cutie", 0, 0, 0);
		cutieScript looks = cutie.AddComponent<cutieScript>();
		looks.normHeads = new[] { new Mesh() };
		looks.normBodies = new[] { new Mesh() };
		looks.fukHeads = new[] { new Mesh() };
		Make("body", 0, 0, 0, cutie.transform).AddComponent<MeshFilter>();
		Make("head", 0, 1, 0, cutie.transform).AddComponent<MeshFilter>();
		list.cutie = Engine.Prefab(cutie).transform;

		GameObject drawer = Make("caisseTiroir", -3, 1, 2);
		drawer.AddComponent<AudioSource>();
		Make("bucksOut", -3, 1.5f, 2, drawer.transform);
		GameObject mony = Make("mony", 0, 0, 0);
		mony.AddComponent<buck>().buckMeshes = new[] { new Mesh(), new Mesh() };
		mony.AddComponent<MeshFilter>();
		mony.AddComponent<selfDestructAfterTime>();
		drawer.AddComponent<cashier>().mony = Engine.Prefab(mony).transform;

		Make("unlocker", 4, -1, 3).AddComponent<unlocker>();
	}

	/// <summary>
	/// Makes an item template with a child root_barCode half a unit below it. Engine.Prefab takes
	/// the child out of the scene together with the item.
	/// </summary>
	static GameObject Item(string name, GameObject barCode) {
		GameObject item = Make(name, 0, 0, 0);
		item.AddComponent<bipableObject>().barCodePrefab = barCode.transform;
		item.AddComponent<draggableObject>();
		item.AddComponent<Rigidbody>();
		item.AddComponent<Collider>();
		Make("root_barCode", 0, -0.5f, 0, item.transform);
		return Engine.Prefab(item);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates. For example,
	/// bucksOut at (-3, 1.5, 2) under the drawer at (-3, 1, 2) gets local (0, 0.5, 0).
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static void Main() {
		Load();
		// Run stops early once Application.quit is set, so the five seconds with Escape held may
		// end sooner.
		Engine.Run(60);
		Input.keys.Add(KeyCode.Escape);
		Engine.Run(5);
		System.Console.WriteLine("quit: " + Application.quit);
	}
}
