/*
 * Static shortcuts over Unity: copying a prefab from a resource path or from an object, loading a
 * sprite, clearing a transform's children, making a folder and capitalising a word.
 */
using UnityEngine;

public static class UnityHelper {
	public static GameObject CreatePrefab(string path, Transform parent = null) {
		return (GameObject)Object.Instantiate(Resources.Load(path), parent);
	}

	public static GameObject CreatePrefab(GameObject prefab, Transform parent, Vector3 position, string name) {
		var gameObject = Object.Instantiate(prefab, parent);
		gameObject.transform.position = position;
		gameObject.name = name;
		// The copy is switched on even when the template object is inactive.
		gameObject.SetActive(true);
		return gameObject;
	}

	public static Sprite LoadSprite(string path) {
		return Resources.Load(path, typeof(Sprite)) as Sprite;
	}

	public static void DestroyChildren(Transform parent) {
		foreach (Transform child in parent) {
			Object.Destroy(child.gameObject);
		}
	}

	public static void PrepareFolder(string path) {
		System.IO.Directory.CreateDirectory(path);
	}

	public static string MakeUpperFirstChar(string text) {
		return char.ToUpper(text[0]) + text.Substring(1);
	}
}
