/*
 * Runs the game-over panel. Each time the panel is enabled it starts SetScoreBoard, which counts
 * the final score up on screen. When the score beats the stored best, it saves the new best
 * through SSWPrefs, shows wuJiaoXin, plays a sound and pulses the share button. Only at the end
 * does it attach the click handlers, and OnDisable detaches them, so repeated enables do not stack
 * subscriptions.
 */
using UnityEngine;
using System.Collections;

public class EndScreenManager : MonoBehaviour {
	public static EndScreenManager _instance;
	public GameObject showCube, wuJiaoXin;
	public tk2dUIItem share_B, home_B, restart_B, sort_B;
	public tk2dTextMesh final, history;

	private int historyScore, finalScore;

	void Start() {
		_instance = this;
	}

	void Update () {
		showCube.transform.Rotate(0f, 0f, -100f * Time.deltaTime);
	}

	void OnEnable() {
		StartCoroutine(SetScoreBoard());
	}

	void OnDisable() {
		share_B.OnClickUIItem -= OnClick;
		home_B.OnClickUIItem -= OnClick;
		restart_B.OnClickUIItem -= OnClick;
	}

	void OnClick(tk2dUIItem item) {
		if(item == share_B) {
			EasySDK.CallShare("停不下来的虐心方块，我在游戏中取得了"+ GameManager._instance.score  +"分，求超越，求超越~~~");
		}
		if(item == home_B) {
			Application.LoadLevel("Cube");
		}
		if(item == restart_B) {
			// The tweens are stopped and the effect cleared before restarting; the next
			// SetScoreBoard resets both scales to one.
			iTween.Stop(share_B.gameObject);
			iTween.Stop(history.gameObject);
			wuJiaoXin.particleSystem.Clear();
			wuJiaoXin.SetActive(false);
			GameManager._instance.GameRestart();
		}
	}

	public IEnumerator SetScoreBoard() {
		share_B.gameObject.transform.localScale = Vector3.one;
		history.gameObject.transform.localScale = Vector3.one;

		historyScore = SSWPrefs.GetInt("HistoryScore");
		finalScore = GameManager._instance.score;
		history.text = historyScore + "";
		// A score of zero skips the count-up, which also avoids dividing by zero below.
		if(finalScore != 0) {
			for(int i = 0 ; i <= finalScore; i++) {
				final.text = i + "";
				// Each step waits 0.8 / finalScore: a score of 4 waits 0.2 s across five steps (0
				// to 4), about 1 s in all.
				yield return new WaitForSeconds(0.8f / finalScore);
			}
		}

		if(finalScore > historyScore) {
			wuJiaoXin.SetActive(true);
			historyScore = finalScore;
			SSWPrefs.SetInt("HistoryScore", historyScore);
			audio.Play();
			iTween.ScaleFrom(history.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.5f, "easetype" , "easeInCubic"));
			history.text = historyScore + "";
			iTween.ScaleTo(share_B.gameObject, iTween.Hash("x" , 1.2f, "y", 1.2f, "time", 0.3f, "looptype", "pingPong", "easetype", "linear"));
		}

		// Handlers are attached only after the count-up and best-score check, so the buttons do
		// nothing until then.
		share_B.OnClickUIItem += OnClick;
		home_B.OnClickUIItem += OnClick;
		restart_B.OnClickUIItem += OnClick;
	}
}
