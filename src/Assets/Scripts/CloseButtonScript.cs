/*
 * Button subclass whose Callback override quits the application.
 */
using UnityEngine;

public class CloseButtonScript : Button 
{	
	protected override void Callback()
	{	
		Application.Quit();
	}
}
