// Stand-in for the 2D Toolkit (tk2d) plug-in: a sprite with its name, and a UI item that sends its
// click message to its target, as tk2d's UI manager does when the item is tapped.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;

	/// <summary>The host's tap on this item.</summary>
	public void SimulateClick()
	{
		sendMessageTarget.SendMessage("OnClick", this);
	}
}
