using UnityEngine;

public class SwitchOnOff : MonoBehaviour {
	public bool SwitchOn;
	public GameObject[] objects;
	/// <summary>
	/// Runs in Awake so the states are set before any Start.
	/// </summary>
	void Awake () {
		
		foreach(GameObject a in objects){
		
			if(SwitchOn){
			
			
				a.SetActive(true);
			
			}else{
			
				a.SetActive(false);
				
			}
		
		
		}
		
		

		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	


}
