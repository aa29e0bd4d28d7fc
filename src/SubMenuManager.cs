using UnityEngine;

/// <summary>
/// Persistent holder of the dimmed background shown behind sub-menus and popups.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	public GameObject background;

	/// <summary>
	/// The background is made from its prefab the first time it is needed in a scene.
	/// </summary>
	public void EnableBackground ()
	{
		if (background == null)
			background = (GameObject)Instantiate (Resources.Load ("uGUIMenus/Background"));
		background.SetActive (true);
	}
}
