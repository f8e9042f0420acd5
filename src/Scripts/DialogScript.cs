/*
 * Pauses game time when this dialog wakes and shows session money and frags. It marks a new best
 * when money beats the stored maximum, and the static counter shows an interstitial on every
 * second dialog.
 */
using UnityEngine;

public class DialogScript : MonoBehaviour {
	private static int AdsCount;

	public GameObject MoneyLabel;
	public GameObject ScoreLabel;
	public GameObject BestResult;

	void Awake() {
		Time.timeScale = 0f;
		MoneyLabel.GetComponent<TextMesh>().text = GameEngine.SessionMoney.ToString();
		ScoreLabel.GetComponent<TextMesh>().text = GameEngine.SessionFrags.ToString();
		if (GameEngine.SessionMoney > GameEngine.GetMaxMoney()) {
			BestResult.GetComponent<SpriteRenderer>().enabled = true;
		}

		AdsCount++;
		if (AdsCount >= 2){
			AdManager.GetInstance().ShowInterstitial();
			AdsCount = 0;
		}
	}
}
