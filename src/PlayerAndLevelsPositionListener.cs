using UnityEngine;

/// <summary>
/// Puts the player at the spawn point for the current level; the child at index currentLevel is
/// used.
/// </summary>
public class PlayerAndLevelsPositionListener : MonoBehaviour {

	Transform[] player_position_per_level;//This transforms holds the locations of all the levels where player is to be placed
	public Transform player_position_parent;

	Transform player;

	//Just to enable this object when there is a profile
	public void SetStart()
    {
		// Spawn points are read fresh on each call from the children of player_position_parent, in
		// hierarchy order.
		GetPositions ();
        player = GameObject.FindWithTag("Player").transform;

        // currentLevel must be below the child count, or this index throws.
        Transform temp_transfrom = player_position_per_level [UserPrefs.currentLevel];
		player.position = new Vector3(temp_transfrom.position.x,temp_transfrom.position.y,temp_transfrom.position.z);
		player.rotation = Quaternion.Euler (temp_transfrom.eulerAngles.x, temp_transfrom.eulerAngles.y, temp_transfrom.eulerAngles.z);
	}

	//This method gets the positions of all the levels depending on which the player is to be placed.
	void GetPositions()
    {
		player_position_per_level = new Transform[player_position_parent.childCount];
		for(int i=0; i< player_position_parent.childCount;i++)
        {
			player_position_per_level [i] = player_position_parent.GetChild (i);
		}
	}
}
