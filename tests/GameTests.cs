/*
 * Drives the engine frame by frame over the scene that Scene.Load builds, and checks the game's
 * scripts through scene state and logged lines. The constructor runs before each test. It
 * redirects the console so Count can read Debug.Log output, clears the static item list, fixes the
 * random seed and reloads the scene, which also resets time, input keys, the mouse button and
 * coroutines. FirstItem, Hold and Drop place items by hand and step single frames. At the 0.02 s
 * step, one second is 50 frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class GameTests {

	StringWriter log = new StringWriter();

	public GameTests() {
		Console.SetOut(log);
		// currentItems is static and Scene.Load does not clear it, so without this line, items
		// from the previous test would remain.
		itemList.currentItems.Clear();
		// A fixed seed makes random values come out the same on every run, as long as the calls
		// happen in the same order.
		UnityEngine.Random.seed = 3;
		Scene.Load();
	}

	int Count(string line) => log.ToString().Split('\n').Count(l => l == line);

	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	static T[] All<T>() => UnityEngine.Object.FindObjectsOfType<T>();

	/// <summary>
	/// Indexing throws if no item has reached currentItems after 3.4 seconds.
	/// </summary>
	static GameObject FirstItem() {
		Engine.Run(3.4f);
		return itemList.currentItems[0];
	}

	/// <summary>
	/// Loops on Time.time, so 0.6 seconds is about 30 frames, each putting the item back at (0,
	/// 0.9, 0).
	/// </summary>
	static void Hold(GameObject item, float seconds) {
		for (float end = Time.time + seconds; Time.time < end; ) Drop(item, 0.9f);
	}

	/// <summary>
	/// The frame moves each body by its velocity before collisions and Update, so Drop(g, 0.9f) has
	/// the object at y 0.92 when those run.
	/// </summary>
	static void Drop(GameObject g, float y) {
		g.transform.position = new Vector3(0, y, 0);
		g.GetComponent<Rigidbody>().velocity = Vector3.up;
		Engine.Frame();
	}

	[Fact]
	public void CustomersComeWithItems() {
		GameObject.Find("scanner").transform.position = new Vector3(0, 50, 0);
		Engine.Frame();
		Equal(0.05f, itemList.fuckupLvl);
		// The first frame leaves time at 0.02. No customer exists by about 1.92 s, and exactly
		// one, with one separator, exists by 2.12 s.
		Engine.Run(1.9f);
		Empty(All<cutieScript>());
		Engine.Run(0.2f);
		Single(All<cutieScript>());
		Single(All<notBipableButDoDelete>());
		Engine.Run(8.9f);
		Equal(6, itemList.currentItems.Count);
		Engine.Run(2);
		Equal(Enumerable.Repeat("milk", 7), itemList.currentItems.Select(i => i.name));
		Equal(1, Count("CA--TCHING"));
		False(Find<AudioSource>("caisseTiroir").isPlaying);
		Find<itemList>("itemList").nbCLients = 19;
		itemList.currentItems.RemoveRange(0, 4);
		Engine.Frame();
		Equal(1, itemList.fuckupLvl);
		True(Find<AudioSource>("caisseTiroir").isPlaying);
		Equal("paying", All<cutieScript>()[0].currentState);
		Engine.Run(8);
		Equal(new[] { "eyeball", "milk", "oddFruit" }, itemList.currentItems.Skip(3).Select(i => i.name).Distinct().OrderBy(n => n));
	}

	[Fact]
	public void ScannerChecksBarcodes() {
		GameObject item = FirstItem();
		Hold(item, 0.6f);
		Equal(1, Count("BEEP BOP"));
		True(item.GetComponent<bipableObject>().hasBeenChecked);
		Empty(itemList.currentItems);
		True(Find<ParticleSystem>("m_scanHalo").isPlaying);
		float pitch = Find<AudioSource>("scanner").pitch;
		InRange(pitch, 0.9f, 1.1f);
		NotEqual(1, pitch);
		Hold(item, 0.2f);
		Equal(2, Count("BEEP BOP"));
		// Child 1 is the barcode, as ItemsGetBarcodes checks. Moving it to the belt's layer 9
		// stops further beeps.
		item.transform.GetChild(1).gameObject.layer = 9;
		Hold(item, 1);
		Equal(2, Count("BEEP BOP"));
	}

	[Fact]
	public void TextChangesOnScans() {
		GameObject item = FirstItem();
		TextMesh text = Find<TextMesh>("_THE_TEXT");
		Hold(item, 0.7f);
		Equal("", text.text);
		Hold(item, 0.7f);
		Equal("forever...", text.text);
		Hold(item, 0.7f);
		Equal("and ever...", text.text);
	}

	[Fact]
	public void ItemsGetBarcodes() {
		Transform item = FirstItem().transform;
		Transform code = item.GetChild(1);
		Equal("barcode", code.tag);
		Equal(item.GetChild(0).position.y, code.position.y, 3);
		item.position = new Vector3(0, 20, 0);
		// Positions add the parent's position, so the barcode's -0.5 offset puts it at 19.5.
		Equal(19.5f, code.position.y, 3);
	}

	[Fact]
	public void FallenItemsComeBackOrGo() {
		GameObject item = FirstItem();
		notBipableButDoDelete separator = All<notBipableButDoDelete>()[0];
		Vector3 back = new Vector3(3, 15, 5.6f);
		Drop(item, -45);
		Equal(back, item.transform.position);
		Equal(Vector3.zero, item.GetComponent<Rigidbody>().velocity);
		item.GetComponent<bipableObject>().hasBeenChecked = true;
		Drop(item, -60);
		Equal(back, item.transform.position);
		Drop(item, -45);
		Empty(All<bipableObject>());
		separator.delete = false;
		Drop(separator.gameObject, -45);
		Equal(back, separator.transform.position);
		separator.delete = true;
		Drop(separator.gameObject, -45);
		Empty(All<notBipableButDoDelete>());
	}

	[Fact]
	public void BeltPushesItems() {
		Rigidbody item = FirstItem().GetComponent<Rigidbody>();
		True(item.velocity.x < 0);
		True(All<notBipableButDoDelete>()[0].rigidbody.velocity.x < 0);
		Contains("rollrollroll", log.ToString());
		Drop(item.gameObject, 10);
		Equal(Vector3.up, item.velocity);
	}

	[Fact]
	public void DraggingPullsItemsToTheMouse() {
		Rigidbody item = FirstItem().GetComponent<Rigidbody>();
		Drop(item.gameObject, 10);
		item.velocity = Vector3.zero;
		// Screen point (0, 520) maps to (0, 10.2, -10) from the camera at (0, 5, -10). The ray
		// runs along +z and hits the item, whose unit box around y 10.02 spans 9.52 to 10.52.
		Input.mousePosition = new Vector3(0, 520, 0);
		Input.buttons[0] = true;
		Engine.Frame();
		Equal(5, item.drag);
		// Screen x 300 maps to world x 3, so the item is expected to move past x 1.
		Input.mousePosition = new Vector3(300, 520, 0);
		Engine.Run(0.5f);
		True(item.transform.position.x > 1);
		Input.buttons[0] = false;
		Engine.Frame();
		Equal(0, item.drag);
		item.transform.position = new Vector3(3, 10, 1);
		Input.buttons[0] = true;
		Engine.Frame();
		Equal(1, Count("cannot compute fragForm"));
	}

	[Fact]
	public void CameraLooksUpAtTheTopOfTheScreen() {
		Input.mousePosition = new Vector3(0, 550, 0);
		Engine.Run(1);
		True(Camera.main.transform.rotation.x < -0.35f);
		Input.mousePosition = new Vector3(0, 530, 0);
		Engine.Run(1);
		True(Camera.main.transform.rotation.x > -0.03f);
	}

	[Fact]
	public void EscapeHeldOverASecondQuits() {
		Input.keys.Add(KeyCode.Escape);
		Engine.Run(0.9f);
		Input.keys.Clear();
		// One frame without Escape between the two 0.9 s holds must restart the hold, since
		// together they pass one second yet quit stays false.
		Engine.Frame();
		Input.keys.Add(KeyCode.Escape);
		Engine.Run(0.9f);
		False(Application.quit);
		Engine.Run(0.2f);
		True(Application.quit);
	}

	[Fact]
	public void DrawerDropsBucksThatGo() {
		Transform drawer = GameObject.Find("caisseTiroir").transform;
		Engine.Frame();
		drawer.GetComponent<cashier>().dropBucks();
		Engine.Run(0.3f);
		buck first = All<buck>().Single();
		Contains(first.GetComponent<MeshFilter>().sharedMesh, first.buckMeshes);
		Engine.Run(0.7f);
		Equal(0.2f, drawer.localPosition.y, 1);
		Equal(drawer.GetChild(0).position, first.transform.position);
		Engine.Run(2.5f);
		int bucks = All<buck>().Length;
		InRange(bucks, 3, 12);
		Equal(0.2f, drawer.localPosition.y, 1);
		Engine.Run(2);
		Equal(bucks, All<buck>().Length);
		InRange(drawer.localPosition.y, 0.9f, 1);
		// Checks that the first buck still exists 50.1 s after dropBucks and is gone by 50.3 s.
		Engine.Run(44.6f);
		Contains(first, All<buck>());
		Engine.Run(0.2f);
		DoesNotContain(first, All<buck>());
	}

	[Fact]
	public void CustomersGetMeshesAndWalk() {
		Engine.Run(11);
		cutieScript c = Single(All<cutieScript>());
		Equal(c.normHeads[0], c.transform.Find("head").GetComponent<MeshFilter>().mesh);
		Equal(c.normBodies[0], c.transform.Find("body").GetComponent<MeshFilter>().mesh);
		Equal(6.8f, c.transform.position.x, 1);
		Find<itemList>("itemList").nbCLients = 99;
		// Steps at most 750 frames, or 15 s, and stops once three CA--TCHING lines are logged.
		for (int i = 0; i < 750 && Count("CA--TCHING") < 3; i++) Engine.Frame();
		InRange(c.transform.position.x, -1, 0.1f);
		cutieScript odd = All<cutieScript>().Single(o => o != c);
		Equal(odd.fukHeads[0], odd.transform.Find("head").GetComponent<MeshFilter>().mesh);
		Engine.Run(5);
		DoesNotContain(c, All<cutieScript>());
	}

	[Fact]
	public void UnlockerBobs() {
		Transform unlocker = GameObject.Find("unlocker").transform;
		// The 650 frames cover 13 s. Equal with precision 2 compares to two decimal places.
		float[] ys = Enumerable.Range(0, 650).Select(i => { Engine.Frame(); return unlocker.position.y; }).ToArray();
		Equal(-2, ys.Min(), 2);
		Equal(-0.5f, ys.Max(), 2);
		Equal(new Vector3(4, ys[649], 3), unlocker.position);
	}

	[Fact]
	public void DeleteOnLaunchRemovesItsObject() {
		new GameObject("editorOnly").AddComponent<deleteOnLaunch>();
		Engine.Frame();
		Null(GameObject.Find("editorOnly"));
	}
}
