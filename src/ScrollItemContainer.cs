using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of ScrollMenuPanel; a click on its button reports the row's id.
/// </summary>
public class ScrollItemContainer : MonoBehaviour {
	public Text mainText;
	public Text subText;
	public Text rarityText;
	public GameObject newImageObj;
	public Button button;

	public int id;
	public System.Action<int> mainButtonClickCallback;

	public void OnMainButtonClick() {
		if (mainButtonClickCallback != null) {
			mainButtonClickCallback (id);
		}
	}
}
