/*
 * Mutes this object's AudioSource at start when the sound setting is off.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
	void Start ()
    {
        if (UserPrefs.isSound == false)
        {
            GetComponent<AudioSource>().mute = true;
        }
    }
}
