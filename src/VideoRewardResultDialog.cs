/*
 * Plays the reward animation after a video ad. Show hides the close button and background effect,
 * keeps the callback, plays the opening scale and starts the coroutine. The coroutine flashes 30
 * random point values from the reward master list, then lands on the real reward with a bounce,
 * sounds and the background effect. The close button appears once the bounce ends. OnButtonClick
 * runs the callback, reverses the opening scale and destroys the dialog after that tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class VideoRewardResultDialog : MonoBehaviour {
	public Text titleText;
	public Text resultText;
	public GameObject bgEffect;
	public GameObject closeButton;

	public uTweenScale baseUtScale;
	public uTweenScale textUtScale;
	public uTweenAlpha textUtAlpha;
	public uTweenScale closeButtonUtScale;

	System.Action buttonClickCallback;

	public void Show(VideoRewardPointMaster resultMaster, System.Action callback) {
		closeButton.SetActive (false);
		bgEffect.SetActive (false);

		buttonClickCallback = callback;

		baseUtScale.Play ();

		StartCoroutine (this.PlayResultDispEffect(resultMaster));
	}

	IEnumerator PlayResultDispEffect(VideoRewardPointMaster resultMaster) {
		var masterList = VideoRewardPointMasterManager.Instance.GetAll ();

		int count = 0;
		int beforeIndex = 0;
		// count rises only when a value is shown. When the random index repeats the previous one,
		// continue retries within the same frame without waiting, so each of the 30 flashes
		// differs from the one before.
		while (count < 30) {
			AudioManager.Instance.PlaySe ("count", 1f, 1f);
			textUtScale.Reset ();
			textUtScale.from = new Vector3 (1, 0, 1);
			textUtScale.to = new Vector3 (1, 1, 1);
			textUtScale.duration = 0.1f;
			textUtScale.easeType = EaseType.linear;
			textUtScale.Play ();
			var randomIndex = Random.Range (0, masterList.Count);
			if (randomIndex == beforeIndex) {
				continue;
			}
			resultText.text = masterList [randomIndex].pt.ToString ();
			beforeIndex = randomIndex;
			yield return new WaitForSeconds (0.1f);
			count++;
		}

		resultText.text = resultMaster.pt.ToString ();

		textUtScale.Reset ();
		textUtScale.from = new Vector3 (2, 2, 2);
		textUtScale.to = new Vector3 (1, 1, 1);
		textUtScale.easeType = EaseType.easeOutBounce;
		textUtScale.duration = 2.0f;
		textUtScale.Play ();
		textUtAlpha.Play ();

		yield return new WaitForSeconds (0.5f);

		AudioManager.Instance.PlaySe ("finish", 0.5f, 0.5f);
		AudioManager.Instance.PlaySe ("point", 1f, 1f);
		bgEffect.SetActive(true);

		// Waits for the rest of the 2.0 s bounce, since 0.5 s has already passed, so the close
		// button appears as the bounce ends.
		yield return new WaitForSeconds (textUtScale.duration - 0.5f);
		closeButton.SetActive (true);
		closeButtonUtScale.Play ();
	}

	public void OnButtonClick() {
		if (buttonClickCallback != null) {
			buttonClickCallback ();
		}
		baseUtScale.Play (PlayDirection.Reverse);
		// The destroy is delayed by the tween duration so the closing scale can finish playing.
		Destroy (this.gameObject, baseUtScale.duration);
	}

}
