using UnityEngine;

public class RainPositionController : MonoBehaviour {

    GameObject player;
    Vector3 rain_position;
    // Use this for initialization
    void Start () {
        player = GameObject.FindWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
        
        // Keeps its own height and follows the player's x and z, 3 units ahead on world z. A
        // "Player" tag must exist at Start.
        transform.position = new Vector3(player.transform.position.x,transform.position.y, player.transform.position.z + 3.0f);

    }
}
