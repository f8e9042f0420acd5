/*
 * Level-select button: LevelScore is the frag total needed to play LevelName, and Init writes that
 * number on Label.
 */
using UnityEngine;

public class LevelButton : Button 
{
	public string LevelName;
	public int LevelScore;
	
	public GameObject Label;
	public GameObject Point;
	
	public bool EN = false;

	public void SetText(string Text)
	{
		Label.GetComponent<TextMesh>().text = Text;
	}
	
	protected override void Callback()
	{					
		// A reachable level stores its name, disables the LevelButton on every Button-tagged
		// object (each must carry one) and shows the tutorial. Pushing DelayTime above zero makes
		// the tutorial ignore input briefly.
		if (LevelScore <= GameEngine.GetAllFrags())
		{
			GameEngine.CurrentLevelName = LevelName;
			GameObject[] Buttons = GameObject.FindGameObjectsWithTag("Button");
			
			foreach (GameObject B in Buttons)
			{
				B.GetComponent<LevelButton>().Enabled(false);
			}
			
			GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialScript>().Enabled(true);
			GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialScript>().DelayTime += Time.deltaTime;
			
		}
	}
	
	public void LabelVisibility( bool Enabled )
	{
		GetComponentInChildren<SpriteRenderer>().enabled = Enabled;
	}

	protected override void Init()
	{
		base.Init();
		
		SetText(LevelScore.ToString());
	}
	
	public override void Enabled(bool en)
	{		
		EN = en;
		
		base.Enabled(en);
		
		// For a reachable level, Point and Label are hidden after the base call, so enabling this
		// button never shows them.
		if (LevelScore <= GameEngine.GetAllFrags())
		{
			Point.GetComponent<SpriteRenderer>().enabled = false;
			Label.GetComponent<MeshRenderer>().enabled = false;
		}
	}
}
