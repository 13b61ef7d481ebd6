/*
 * Marks a menu as available by saving 1 under the key plus "_" and the menu name, writing the
 * settings at once.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {
	private const string AVAILABLE_MENU_SAVE_KEY = "AVAILABLE_MENU_SAVE_KEY"; // _{menuName}

	public void SetAvailableMenu(string menuName) {
		PlayerPrefs.SetInt (AVAILABLE_MENU_SAVE_KEY + "_" + menuName, 1);
		PlayerPrefs.Save ();
	}
}
