/*
 * Keeps only the child whose index equals the current level, hiding all others at once and that
 * one after 20 seconds.
 */
using UnityEngine;
using System.Collections;

public class JumpBaseObjectsController : MonoBehaviour {
	#region UnityMethods
	// Use this for initialization
	void Start () {
		for (int i = 0; i < transform.childCount; ++ i) {
			// If the level number is at least the child count, every child is hidden and no timer
			// starts.
			if (i != UserPrefs.currentLevel) {
				transform.GetChild (i).gameObject.SetActive (false);
			} else {
				StartCoroutine (DisableCurrentObj(transform.GetChild(i).gameObject));
			}
		}
	}

	IEnumerator DisableCurrentObj (GameObject currObj){
		yield return new WaitForSeconds(20.0f);
		currObj.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
	#endregion
}
