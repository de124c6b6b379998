/*
 * On Awake, loads the named prefab from the Smartphone resources folder, instantiates it under
 * this object's parent, then destroys this object.
 */
using UnityEngine;

public class PlatformPrefabInstantiate : MonoBehaviour {

	public string resourceName;

	// Use this for initialization.
	void Awake () {
        string resourcePath = "Smartphone/";

        GameObject resource = Resources.Load(resourcePath + resourceName) as GameObject;
		GameObject tempInstance = Instantiate(resource) as GameObject;
		tempInstance.transform.parent = transform.parent;

		Destroy(this.gameObject);
	}
}
