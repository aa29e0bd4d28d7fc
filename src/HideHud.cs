/*
 * Deactivates the first object tagged Hud when hidehud is called.
 */
using UnityEngine;

public class HideHud : MonoBehaviour {

	void Start () {
	
	}

	void hidehud()
	{
		GameObject.FindWithTag ("Hud").gameObject.SetActive(false);
	}
}
