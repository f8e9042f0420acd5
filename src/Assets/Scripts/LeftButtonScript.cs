/*
 * Sends LeftButtonCallback to the Main-tagged object, then the base Callback.
 */
using UnityEngine;

public class LeftButtonScript : Button 
{	
	protected override void Callback()
	{
		GameObject.FindGameObjectWithTag("Main").SendMessage("LeftButtonCallback");
		base.Callback();
	}
}
