/*
 * Looks up a sprite by exact name in a linear scan, returning the first match or null.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour 
{
	public Sprite[] sprites;

	internal Sprite GetSprite(string name)
	{
		for (int i = 0; i < sprites.Length; i++) 
		{
			if(sprites[i].name.Equals(name))
				return sprites [i];
		}

		return null;
	}
}
