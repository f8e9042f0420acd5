/*
 * Opens the URL in Link, then runs the base Callback.
 */
using UnityEngine;

public class LinkButton : Button 
{
	public string Link;

	protected override void Callback()
	{
		Application.OpenURL(Link);
		base.Callback();
	}
}
