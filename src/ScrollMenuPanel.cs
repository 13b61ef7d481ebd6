/*
 * Shows and hides a list panel and owns its rows: rows are instantiated under contentObj and kept
 * in menuItemObjList, which DeleteAllMenuItemObjs destroys and empties and GetMenuItemObjList
 * hands out as the list itself. Closing hides the panel before OnCloseCallback runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

/// <summary>
/// A list panel: a header and rows made from prefabs under the list content, in creation order.
/// </summary>
public class ScrollMenuPanel : MonoBehaviour {
	public Text titleText;
	public Text subText;
	public Image headerIconImage;
	public GameObject menuItemPrefab;
	public GameObject contentObj;

	public bool isInitialized = false;
	public System.Action OnCloseCallback;

	private List<GameObject> menuItemObjList = new List<GameObject> ();

	public void Show() {
		gameObject.SetActive (true);
	}

	public void OnCloseButtonClick() {
		gameObject.SetActive (false);
		if (OnCloseCallback != null) {
			OnCloseCallback ();
		}
	}

	public void DeleteAllMenuItemObjs() {
		foreach (var menuItemObj in menuItemObjList) {
			// Unity destroys these at the end of the frame, but the list is cleared now, so the
			// rows are forgotten at once.
			Destroy (menuItemObj);
		}
		menuItemObjList.Clear ();
	}

	public void CreateOtherMenuItems(GameObject prefab, int count) {
		for (int i = 0; i < count; i++) {
			GameObject menuItemObj = Instantiate (prefab);
			// With false the row keeps its prefab's local layout under the content.
			menuItemObj.transform.SetParent (contentObj.transform, false);
			menuItemObjList.Add (menuItemObj);
		}
	}

	public void CreateMenuItems(int count) {
		CreateOtherMenuItems (menuItemPrefab, count);
	}

	public List<GameObject> GetMenuItemObjList() {
		return menuItemObjList;
	}

	// DefaultDialog.SetButtonTweenと同じ脈動
	public void SetButtonTween(int index) {
		// Indexes outside the list are ignored, e.g. 3 when there are three rows.
		if (index < 0 || menuItemObjList.Count <= index) {
			return;
		}
		// Each call adds another scale tween to the row, pulsing back and forth between 1.02 and
		// 1.0 over half a second.
		var tween = menuItemObjList [index].AddComponent<uTweenScale> ();
		tween.duration = 0.5f;
		tween.from = new Vector3 (1.02f, 1.02f, 1.0f);
		tween.to = new Vector3 (1.0f, 1.0f, 1.0f);
		tween.easeType = EaseType.easeInQuad;
		tween.loopStyle = LoopStyle.PingPong;
	}
}
