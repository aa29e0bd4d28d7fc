/*
 * Sets every object in objects active or inactive at Awake, according to SwitchOn.
 */
using UnityEngine;

public class SwitchOnOff : MonoBehaviour {
	public bool SwitchOn;
	public GameObject[] objects;
	void Awake () {
		
		foreach(GameObject obj in objects){
		
			if(SwitchOn){
			
			
				obj.SetActive(true);
			
			}else{
			
				obj.SetActive(false);
				
			}
		
		
		}
		
		

		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	


}
