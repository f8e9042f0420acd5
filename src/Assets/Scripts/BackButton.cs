/*
 * Button subclass whose Callback override loads the MainMenu scene.
 */
using UnityEngine;

public class BackButton : Button 
{
protected override void Callback()
{
    Application.LoadLevel("MainMenu");
}
}
