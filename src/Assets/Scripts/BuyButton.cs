/*
 * Shop button: Callback sends BuyCallback to the Main-tagged object; SetText rewrites Label's
 * text.
 */
using UnityEngine;

public class BuyButton : Button 
{
	public GameObject Label;
	
	public void SetText(string Text)
	{
		Label.GetComponent<TextMesh>().text = Text;
	}
	
	protected override void Callback()
	{
		GameObject.FindGameObjectWithTag("Main").SendMessage("BuyCallback");
		base.Callback();
	}
}
