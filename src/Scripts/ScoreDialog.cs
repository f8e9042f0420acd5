/*
 * Pauses game time at start and shows the stored maximum money and frags.
 */
using UnityEngine;

public class ScoreDialog : MonoBehaviour {
	public GameObject MoneyLabel;
	public GameObject ScoreLabel;
	
	void Start () {
		Time.timeScale = 0f;
		MoneyLabel.GetComponent<TextMesh>().text = GameEngine.MaxMoney.ToString();
		ScoreLabel.GetComponent<TextMesh>().text = GameEngine.MaxFrags.ToString();
	}
}
