/*
 * At scene start, spawns the player prefab selected by UserPrefs.playerID and stores its
 * transform, animators and controllers in References. It then forces the land form by disabling
 * the Shark child.
 */
using UnityEngine;

public class PlayerSpawnManager : MonoBehaviour 
{
	[SerializeField]private GameObject[] playerPrefab;
    // Use this for initialization
    void Start ()
    {
        SpawnPlayer ();
    }
	
	
	void SpawnPlayer()
	{
		// UserPrefs.playerID must be a valid index into playerPrefab. Copying the prefab name
		// keeps the instance from getting Unity's "(Clone)" suffix.
		string spawnName=playerPrefab[UserPrefs.playerID].name;
        GameObject g = (GameObject)Instantiate (playerPrefab [UserPrefs.playerID]);
		g.name = spawnName;
		
		References.Instance.player = g.transform;
		// The prefab must have children named Robo and Shark. Otherwise FindChild returns null and
		// these lines throw.
		References.Instance.RoboAnimator = g.transform.FindChild("Robo").GetComponent<Animator>();
		References.Instance.SharkAnimator = g.transform.FindChild("Shark").GetComponent<Animator>();
		References.Instance._playerController = g.GetComponent<PlayerController> ();
		References.Instance._npcDetectionManager = g.transform.GetComponent<NPCDetectionManager>();
		References.Instance._playerAttackController = g.GetComponentInChildren<PlayerAttackController>();
		References.Instance._RoboAttackController = g.transform.FindChild("Robo").transform.GetComponent<RoboAttackController>();
		References.Instance._SharkAttackController = g.transform.FindChild("Shark").transform.GetComponent<SharkAttackController>();
		References.Instance._playerHealthController = g.GetComponent<HealthController> ();
		

		// Called only after References holds the new player.
		GetComponent<PlayerAndLevelsPositionListener>().SetStart();

		if(!UserPrefs.isRobo)
		{
			// Saved only when the value changes, not on every spawn.
			UserPrefs.isRobo=true;
			UserPrefs.Save();
		}
		 
		// Always spawn City Monster
		g.transform.FindChild("Shark").gameObject.SetActive(false);
		Variables.isInWater=false;
		References.Instance.PlayerOnLand();
		
	}
}
