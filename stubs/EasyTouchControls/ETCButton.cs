// Stand-in for Easy Touch Controls: the on-screen button component. Its presses come through
// ETCInput under the button's name; the game only switches it on and off.
using UnityEngine;

public class ETCButton : MonoBehaviour
{
	/// <summary>
	/// Whether the button takes presses.
	/// </summary>
	public bool activated = true;
}
