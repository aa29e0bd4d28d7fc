/*
 * Two seconds after start, spawns each prefab in ObjectToLoad at the origin, one every half
 * second. With three entries they appear at 2.0, 2.5 and 3.0 s.
 */
using UnityEngine;
using System.Collections;

public class LoadingObjects : MonoBehaviour {

	public GameObject[] ObjectToLoad;
	// Use this for initialization
	void Start () {
		StartCoroutine (loadObjects ());
	}

	IEnumerator loadObjects () {
		yield return new WaitForSeconds(2.0f);
		foreach (GameObject obj in ObjectToLoad) {
			Instantiate (obj,Vector3.zero,Quaternion.identity);
			yield return new WaitForSeconds (0.5f);
		}
	}
}
