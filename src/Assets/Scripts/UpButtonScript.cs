/*
 * Sends UpButtonCallback to the Main-tagged object, then the base Callback.
 */
using UnityEngine;

public class UpButtonScript : Button 
{	
	protected override void Callback()
	{	
		GameObject.FindGameObjectWithTag("Main").SendMessage("UpButtonCallback");
		base.Callback();
	}
}
