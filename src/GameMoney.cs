/*
 * Keeps the points under one PlayerPrefs key, 0 when never saved, and writes the settings at once
 * on each change; Add and Use both go through Get and Set.
 */
using UnityEngine;

/// <summary>
/// The player's points, saved in PlayerPrefs.
/// </summary>
public static class GameMoney {
	private const string GAME_MONEY_SAVE_KEY = "GAME_MONEY_SAVE_KEY";

	public static int Get() {
		return PlayerPrefs.GetInt (GAME_MONEY_SAVE_KEY, 0);
	}

	public static void Set(int money) {
		PlayerPrefs.SetInt (GAME_MONEY_SAVE_KEY, money);
		PlayerPrefs.Save ();
	}

	public static void Add(int money) {
		Set (Get () + money);
	}

	// 足りなければ何もしないでfalse
	public static bool Use(int price) {
		// With 100 points, a price of 120 returns false and leaves 100, while a price of 100
		// leaves 0.
		if (Get () < price) {
			return false;
		}
		Set (Get () - price);
		return true;
	}
}
