/*
 * Sends RightButtonCallback to the Main-tagged object, then the base Callback.
 */
using UnityEngine;

public class RightButtonScript : Button 
{	
	protected override void Callback()
	{			
		GameObject.FindGameObjectWithTag("Main").SendMessage("RightButtonCallback");
		base.Callback();
	}
}
