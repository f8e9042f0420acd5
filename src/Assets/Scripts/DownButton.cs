/*
 * Sends DownButtonCallback to the Main-tagged object, then the base Callback.
 */
using UnityEngine;

public class DownButton : Button 
{
	protected override void Callback()
	{
		GameObject.FindGameObjectWithTag("Main").SendMessage("DownButtonCallback");
		base.Callback();
	}
}
