/*
 * Shows one-time tutorial dialog sequences chosen by key. Show reads a per-key flag from
 * PlayerPrefs, and when the key was already shown or is unknown it reports false to the callback.
 * Otherwise it builds that key's pages, marks the key as shown, and chains the dialogs through
 * ShowTutorial, reporting true once the last one closes.
 */
using System.Collections.Generic;
using UnityEngine;


public class TutorialDialogData
{
	public string title;
	public string body;
}

public class TutorialManager : MonoBehaviour {
	private const string TUTORIAL_FLAG_SAVE_KEY = "TUTORIAL_FLAG_SAVE_KEY"; // _{key}で復帰可能

	public static void Show(string key, System.Action<bool> callback = null) {
		if (GetTutorialFlag (key)) { // だめ
			if (callback != null) {
				callback (false);
			}
			return;
		}


		var dialogDataList = new List<TutorialDialogData> ();
		switch(key) {
		case "init":
			
			dialogDataList.Add (new TutorialDialogData {
				title = "你的柴犬将成为\n你的好朋友",
				body = "照顾小狗很简单。\n定期喂食\n带它出去散步即可。\n\n柴犬会不断成长。\n每次长大一点点。"
			});
			dialogDataList.Add (new TutorialDialogData {
				title = "事不宜迟！\n喂它饭饭吧！",
				body = "柴犬好像有一点\n饿了呢。\n\n在吃饱之前，\n要不断吃东西。"
			});
			dialogDataList.Add (new TutorialDialogData {
				title = "【操作方法】",
				body = "点击画面下方的\n「食物」按钮"
			});
			break;
		case "walk":
			dialogDataList.Add (new TutorialDialogData {
				title = "吃饱了！",
				body = "喂狗狗的时间\n最长间隔不超过4天。\n狗狗会一点点长大。"
			});
			dialogDataList.Add (new TutorialDialogData {
				title = "接下来带它散步吧",
				body = "柴犬看上去\n好像压力太大了。\n\n请带它\n出去散步吧。"
			});
			dialogDataList.Add (new TutorialDialogData {
				title = "【操作方法】",
				body = "点击画面下方的\n「散步」按钮"
			});
			break;
		case "shop":
			dialogDataList.Add (new TutorialDialogData {
				title = "压力消失了！",
				body = "至少要每周\n带它散步一次\n\n如果不好好照顾柴犬就会\n日渐消瘦。"
			});
			dialogDataList.Add (new TutorialDialogData {
				title = "最后\n为你介绍一下商店。",
				body = "散步时可以获得点数。\n使用点数就能买东西了。\n\n一起去商店看看吧。"
			});
			dialogDataList.Add (new TutorialDialogData {
				title = "【操作方法】",
				body = "点击画面下方的\n「商店」按钮"
			});
			break;
		case "collection":
			dialogDataList.Add (new TutorialDialogData {
				title = "这是遗失物品",
				body = "散步的时候\n偶尔会招到遗失物。\n\n只要收集的够多\n就会发生好事哦"
			});
			break;
		// An unknown key is not flagged, so it reports false every time.
		default:
			if (callback != null) {
				callback (false);
			}
			return;
		}

		// ダイアログ表示
		SetTutorialFlag(key, true);
		ShowTutorial (dialogDataList, () => {
			if (callback != null) {
				callback (true);
			}
		});
	}

	/// <summary>
	/// Recursive: it shows the first page, removes it, and calls itself from that dialog's close
	/// callback with the rest. The dialog result is ignored, and an empty list runs the callback
	/// straight away.
	/// </summary>
	private static void ShowTutorial(List<TutorialDialogData> dataList, System.Action callback) {
		if (dataList.Count < 1) { // もうデータなければ終了
			callback ();
			return;
		}
		
		var data = dataList [0];
		// This empties the caller's list as pages are shown.
		dataList.RemoveAt (0);
		Dialog.ShowNormalDialog (data.title, data.body, result => {
			ShowTutorial (dataList, callback);
		});
	}

	private static bool GetTutorialFlag(string key) {
		int tutorialFlagInt = PlayerPrefs.GetInt (GetTutorialFlagSaveKey (key), 0);
		return tutorialFlagInt == 1;
	}

	private static void SetTutorialFlag(string key, bool value = true) {
		int tutorialFlagInt = (value) ? 1 : 0;
		PlayerPrefs.SetInt (GetTutorialFlagSaveKey (key), tutorialFlagInt);
		PlayerPrefs.Save ();
	}

	private static string GetTutorialFlagSaveKey(string key) {
		return TUTORIAL_FLAG_SAVE_KEY + "_" + key;
	}
}
