/*
 * Holds this object at a stored pose every frame and refreshes that pose from the
 * LightningPos-tagged transform every three seconds. While setIsThunderActive(true) is in effect
 * it also plays the thunder sound every four seconds.
 */
using UnityEngine;

public class ThunderRotation : MonoBehaviour {
    GameObject player;
    Vector3 thunder_position;
    Quaternion thunder_rotation;
    bool change;
    Transform lightning_transform;
    bool isThunderActive;
    bool isInvoking;
	void Start ()
    {
        player = GameObject.FindWithTag("Player");
        InvokeRepeating("changeRotation", 3, 3);
        thunder_position = transform.position;
        thunder_rotation = transform.rotation;
        lightning_transform = GameObject.FindWithTag("LightningPos").transform;
    }
	void Update ()
    {

        // On a refresh frame the new pose is only stored and is applied on the next frame, so the
        // object trails the lightning marker by one frame.
        if (!change)
        {
            transform.position = thunder_position;
            transform.rotation = thunder_rotation;
        }
        else
        {
            thunder_position = lightning_transform.position;
            thunder_rotation = lightning_transform.rotation;
            change = false;
        }
	
	}
    void changeRotation()
    {
        change = true;
    }

    public void setIsThunderActive(bool active)
    {
        isThunderActive = active;
        if (isThunderActive)
        {
            // A zero delay plays the first thunder at once.
            InvokeRepeating("playThunderSound", 0, 4);
            isInvoking = true;
        }
        else
        {
            // Only the thunder sound stops; changeRotation keeps refreshing the pose.
            CancelInvoke("playThunderSound");
            isInvoking = false;
            
        }
    }

    void playThunderSound()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.THUNDERSOUND);
    }

}
