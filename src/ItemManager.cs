/*
 * Adds per to the saved item-find percentage, starting from 0, and saves; adding 5 twice gives 10.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {
	private const string ITEM_FIND_PER_SAVE_KEY = "ITEM_FIND_PER_SAVE_KEY";

	// 遺失物の発見確率にper%を足す
	public void AddItemFindPer(int per) {
		PlayerPrefs.SetInt (ITEM_FIND_PER_SAVE_KEY, PlayerPrefs.GetInt (ITEM_FIND_PER_SAVE_KEY, 0) + per);
		PlayerPrefs.Save ();
	}
}
