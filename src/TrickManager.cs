/*
 * Steps the current trick through the tricks that are available. Id 0 means no trick, and the
 * getters then return an empty string. A trick counts as available when it exists in the master
 * and is either open by default or unlocked in PlayerPrefs through SetTrickIdAvailable.
 */
using UnityEngine;

public class TrickManager : MonoBehaviour {
	private int currentTrickId;

	private const string AVAILABLE_TRICK_ID_SAVE_KEY = "AVAILABLE_TRICK_ID_SAVE_KEY"; // _{id}

	public void ResetCurrentTrickId() {
		currentTrickId = 0;
	}

	public string GetCurrentTrickTrigger() {
		if (currentTrickId == 0) {
			return string.Empty;
		}
		return TrickMasterManager.Instance.Get (currentTrickId).trigger;
	}

	public string GetCurrentTrickName() {
		if (currentTrickId == 0) {
			return string.Empty;
		}
		return TrickMasterManager.Instance.Get (currentTrickId).name;
	}

	/// <summary>
	/// Scans upward from the current id and stops at the next available id. The first id missing
	/// from the master wraps the scan to 0, and reaching the starting id again ends it. For
	/// example, with ids 1 to 3 and only 2 available, starting at 2 goes 3, then 4 (missing)
	/// becomes 0, then 1, then 2. When nothing is available, the id ends where it started.
	/// </summary>
	public void ProgressCurrentTrickId() {
		var orgTrickId = currentTrickId;
		while (true) {
			currentTrickId++;
			if (IsAvailableTrickId (currentTrickId)) {
				break;
			}
			if(!TrickMasterManager.Instance.IsExist(currentTrickId)){
				currentTrickId = 0;
			}
			if (orgTrickId == currentTrickId) {
				break;
			}
		}

	}
		
	/// <summary>
	/// IsExist is checked first, so Get is only called for ids that exist.
	/// </summary>
	private bool IsAvailableTrickId(int trickId) {
		return TrickMasterManager.Instance.IsExist (trickId)
		       && (TrickMasterManager.Instance.Get (trickId).isDefaultOpen
		       || PlayerPrefs.GetInt (GetAvailableTrickIdSaveKey (trickId), 0) == 1);
	}

	public void SetTrickIdAvailable(int trickId) {
		PlayerPrefs.SetInt (GetAvailableTrickIdSaveKey(trickId), 1);
		PlayerPrefs.Save ();
	}

	private string GetAvailableTrickIdSaveKey(int trickid) {
		return AVAILABLE_TRICK_ID_SAVE_KEY + "_" + trickid;
	}
}
