/*
 * Marks a BGM id as bought by saving 1 under the key plus "_" and the id, e.g.
 * "AVAILABLE_BGM_ID_SAVE_KEY_2".
 */
using UnityEngine;

public class BgmManager : MonoBehaviour {
	private const string AVAILABLE_BGM_ID_SAVE_KEY = "AVAILABLE_BGM_ID_SAVE_KEY"; // _{id}

	public void SetBgmIdAvailable(int bgmId) {
		PlayerPrefs.SetInt (AVAILABLE_BGM_ID_SAVE_KEY + "_" + bgmId, 1);
		PlayerPrefs.Save ();
	}
}
