/*
 * A Button whose press instantiates the Dialog prefab before running the base button behaviour.
 */
using UnityEngine;

public class ScoreButton :Button {
	
	public GameObject Dialog;
	
	protected override void Callback() {
		Object.Instantiate (Dialog);
		
		
		base.Callback();
		
	}
	
}
