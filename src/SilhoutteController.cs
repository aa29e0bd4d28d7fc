/*
 * When the Player enters this trigger, spawns the DecorateHomePopup prefab from Resources and
 * writes a hint built from this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SilhoutteController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider obj)
    {
        if(obj.gameObject.tag.Equals("Player"))
        {
            GameObject temp = (GameObject)Instantiate(Resources.Load("uGUIMenus/DecorateHomePopup"));
            // The name must contain "Silhoutte"; for example "lampSilhoutte" gives "lamp", shown
            // as "Lamp".
            string name = this.name.Remove(this.name.IndexOf("Silhoutte"));
            temp.transform.FindChild("Panel/lbl_congratulations").GetComponent<Text>().text = "Find \n"+name.Substring(0,1).ToUpper()+name.Substring(1)+"\n in the \nworld to unlock";
        }
    }


}
