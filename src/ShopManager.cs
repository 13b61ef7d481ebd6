/*
 * Builds the shop's scrolling menu and handles its buttons. UpdateMenuPanel clears and rebuilds
 * every row on each call: a video-ad row first when AdManager reports a video ready, then a TapJoy
 * row when isTapJoySet, then rows for the shop master entries showing price or purchased state.
 * Clicking a shop row checks the balance, asks for confirmation, spends GameMoney, stores a
 * purchased flag in PlayerPrefs and unlocks content through the manager that matches the entry's
 * type. Both a purchase and a finished video reward end by rebuilding the panel. adManager is
 * found in Start, so the panel is expected to open only after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {
	public ScrollMenuPanel shopMenuPanel;

	public GameObject itemMenuSpButtonPrefab;
	public GameObject itemMenuSpButtonPrefab2;
	public GameObject videoRewardResultDialogPrefab;

	/// <summary>
	/// Cached in Start and used by UpdateMenuPanel and OnVideoAdButtonClick; it stays null until
	/// Start runs.
	/// </summary>
	AdManager adManager;

	/// <summary>
	/// Only a prefix: each item's key appends "_" and the shopId, so shopId 5 is stored under
	/// SHOP_PURCHASE_STATE_SAVE_KEY_5.
	/// </summary>
	private const string SHOP_PURCHASE_STATE_SAVE_KEY = "SHOP_PURCHASE_STATE_SAVE_KEY"; // _{shopId}で復帰可能

	/// <summary>
	/// Holds 1 once the first rewarded video has paid out; until then the reward comes from
	/// GetForceFirstResult instead of a random pick.
	/// </summary>
	private const string FIRST_VIDEO_DONE_SAVE_KEY = "FIRST_VIDEO_DONE_SAVE_KEY";

	/// <summary>
	/// When true, a TapJoy row goes directly after the video row, or first when there is no video
	/// row.
	/// </summary>
	public bool isTapJoySet = false;

	void Start () {
		adManager = FindObjectOfType<AdManager>();
	}

	public void ShowMenuPanel() {
		shopMenuPanel.Show ();
		UpdateMenuPanel ();
	}

	private void UpdateMenuPanel() {
		// The flag limits this setup to the first refresh, so later rebuilds keep the existing
		// close callback.
		if (!shopMenuPanel.isInitialized) {
			shopMenuPanel.isInitialized = true;
			shopMenuPanel.OnCloseCallback = () => {
				var adManager = FindObjectOfType<AdManager>();
				adManager.ShowInst(2, 0.2f);
			};
		}

		shopMenuPanel.titleText.text = "商店";
		UpdatePointText ();

		shopMenuPanel.headerIconImage.sprite = Resources.Load<Sprite> ("Sprite/icon/shop");
		// Rows are rebuilt from scratch on each refresh, so purchase flags and video readiness are
		// read again every time.
		shopMenuPanel.DeleteAllMenuItemObjs ();

		// 広告再生ボタン
		bool isCreatedVideoButton = false;
		if (adManager.IsVideoAdReady()) { // 広告が再生できるなら追加する
			// The video row is created before the shop rows, and the loop below treats it as list
			// index 0.
			shopMenuPanel.CreateOtherMenuItems (itemMenuSpButtonPrefab, 1);
			shopMenuPanel.SetButtonTween(0);
			isCreatedVideoButton = true;
		}

		var shopMasterList = ShopMasterManager.Instance.GetAll ();
		// Menu rows are created for exactly the master list count after the video row, so every
		// shop item keeps its row; only the TapJoy row, when set, takes a slot from it.
		shopMenuPanel.CreateMenuItems (shopMasterList.Count);

		// Advances only on shop rows, separately from i, because the ad and TapJoy rows take list
		// positions without a master entry; with both present, i=2 shows shopMasterList[0].
		int shopMasterIndex = 0;
		var menuItemList = shopMenuPanel.GetMenuItemObjList ();
		for (int i = 0; i < menuItemList.Count; i++) {
			ScrollItemContainer itemContainer = menuItemList [i].GetComponent<ScrollItemContainer> ();
			if (i == 0 && isCreatedVideoButton) { // 1個目のメニューは広告ボタン
				// ボタン設定
				itemContainer.mainText.text = "<size=25>★看广告获得点数吧！</size>\n15〜1000pt获取";
				itemContainer.subText.text = "播放";
				// 新着フラグＯＦＦ
				itemContainer.newImageObj.SetActive (false);
				itemContainer.rarityText.gameObject.SetActive (false);
				// ボタンのコールバック登録
				itemContainer.mainButtonClickCallback = this.OnVideoAdButtonClick;
			} else if (isTapJoySet && ((isCreatedVideoButton && i == 1) || (!isCreatedVideoButton && i == 0))) {
				// The TapJoy row uses continue, so shopMasterIndex is not advanced for it.
				itemContainer.mainText.text = "<size=25>★不断工作</size>\n获得大量点数吧！";
				itemContainer.subText.text = "去看看";
				itemContainer.newImageObj.SetActive (false);
				itemContainer.rarityText.gameObject.SetActive (false);
                // ボタンのコールバック登録
                itemContainer.mainButtonClickCallback = this.OnTapJoyButtonClick;
                continue;
			} else {
				itemContainer.mainText.text = "<size=25>" + shopMasterList [shopMasterIndex].categoryTitle + "</size>\n" + shopMasterList [shopMasterIndex].name;
				// A bought item shows 已购买 and its button is disabled, so the same shopId cannot be
				// bought again from the menu.
				if (GetShopPurchaseState (shopMasterList [shopMasterIndex].shopId)) {
					itemContainer.subText.text = "已购买";
					itemContainer.button.interactable = false;
				} else {
					itemContainer.subText.text = shopMasterList [shopMasterIndex].price.ToString () + Define.CURRENCY;
				}
				// 新着フラグＯＦＦ
				itemContainer.newImageObj.SetActive (false);
				itemContainer.rarityText.gameObject.SetActive (false);
				// ボタンのコールバック登録
				itemContainer.id = shopMasterList [shopMasterIndex].shopId;
				itemContainer.mainButtonClickCallback = this.OnMenuPanelItemClick;
				shopMasterIndex++;
			}
		}
	}

	/// <summary>
	/// dummyId is ignored. Readiness is checked again because it can change after the panel was
	/// built; when no video is ready, the rebuild that follows drops the video row.
	/// </summary>
	private void OnVideoAdButtonClick(int dummyId) {
		GoogleAnalytics.Send ("/Shop/PointVideoAdClick");
		if (adManager.IsVideoAdReady ()) {
			adManager.ShowVideoAd (result => {
				// A false result grants nothing and leaves the panel as it is.
				if (result == true) { // 成功
					VideoRewardPointMaster rewardPointMaster;
					// Only the first successful video uses the fixed first result, and the flag is
					// saved at that moment, so each later video draws a random result.
					if (IsDoneFirstVideo()) {
						rewardPointMaster = VideoRewardPointMasterManager.Instance.GetRandomResult ();
					} else {
						rewardPointMaster = VideoRewardPointMasterManager.Instance.GetForceFirstResult ();
						SetFirstVideoDone ();
					}
					int point = rewardPointMaster.pt;
					// Points are added before the dialog opens; the dialog only animates the
					// result, and its close callback rebuilds the panel so the shown balance
					// changes.
					GameMoney.Add (point);
					var dialog = Instantiate(videoRewardResultDialogPrefab);
					dialog.GetComponent<VideoRewardResultDialog>().Show(rewardPointMaster, () =>
					{
						this.UpdateMenuPanel();
					});
				}
			});
		} else {
			// 再生できなかったらお知らせダイアログ＋リロード
			Dialog.ShowNormalDialog ("视频获取失败", "请过段时间重试", null);
			UpdateMenuPanel();
		}
	}

    private void OnTapJoyButtonClick(int dummyId) {
    }

    /// <summary>
    /// The balance is checked here so the player gets an early message, and again inside the
    /// confirm callback through GameMoney.Use. When Use returns false, nothing is saved or
    /// unlocked.
    /// </summary>
    private void OnMenuPanelItemClick(int shopId) {
		var shopMaster = ShopMasterManager.Instance.Get (shopId);
		if (GameMoney.Get() < shopMaster.price) {
			// まったくお金貯まってない
			Dialog.ShowTitleDialog ("点数不够", null);
			return;
		} 

		var message = shopMaster.price.ToString () + "pt的价格\n【" + shopMaster.categoryTitle + "・" + shopMaster.name + "】\n来进行购买，确认吗？";

		Dialog.ShowSelectDialog (message, result => {
			if (result == false) {
				return;
			}

			if (!GameMoney.Use(shopMaster.price)) {
				// ここにはこない
				return;
			}

			// 購入済みにする
			SetShopPurchaseState(shopMaster.shopId, true);

			// ここから実質的な購入処理
			var buyMessage = "【" + shopMaster.categoryTitle + "・" + shopMaster.name + "】已购买！\n感谢！";
			var buyMessageSub = string.Empty;
			// The purchased flag is saved before this switch, so a type that matches no case is
			// still marked bought and shows an empty sub message. The menu types pass the type
			// string itself rather than typeId.
			switch(shopMaster.type){
			case "bgm":
				var bgmManager = FindObjectOfType<BgmManager>();
				bgmManager.SetBgmIdAvailable(shopMaster.typeId);

				buyMessageSub = "新的BGM增加\n可以从菜单界面选择。";
				break;
			case "walk":
				var walkManager = FindObjectOfType<WalkManager>();
				walkManager.SetWalkIdAvailable(shopMaster.typeId);
				buyMessageSub = "散步的时候\n可以去新的地点了。";
				break;
			case "trick":
				var trickManager = FindObjectOfType<TrickManager>();
				trickManager.SetTrickIdAvailable(shopMaster.typeId);
				buyMessageSub = "点击狗狗的身体\n可以让它展示才艺。";
				break;
			case "itemPer":
				var itemManager = FindObjectOfType<ItemManager>();
				itemManager.AddItemFindPer(shopMaster.typeId);
				// typeId is used both as the percentage passed to AddItemFindPer and as the number
				// shown to the player.
				buyMessageSub = "遗失物的发现概率提升了\n" + shopMaster.typeId + "%哦！";
				break;
			case "menu_name":
				var buttonManager = FindObjectOfType<ButtonManager>();
				buttonManager.SetAvailableMenu(shopMaster.type);

				buyMessageSub = "名字变更开启。\n可以去菜单页面确认。";
				break;
			case "menu_watch":
				var buttonManager2 = FindObjectOfType<ButtonManager>();
				buttonManager2.SetAvailableMenu(shopMaster.type);

				buyMessageSub = "鉴赏模式开启。\n可以去菜单页面确认。";
				break;
			}
			AudioManager.Instance.PlaySe("buy", 1f, 1f);
			Dialog.ShowNormalDialog(buyMessage, buyMessageSub, null);
			GoogleAnalytics.Send("/Shop/Purchase/" + shopMaster.shopId);
			// The rebuild shows the bought row as purchased and disabled.
			UpdateMenuPanel();
		});
	}

	public void UpdatePointText() {
		// お金表示を更新する
		shopMenuPanel.subText.text = GameMoney.Get().ToString() + Define.CURRENCY;
	}

	public bool GetShopPurchaseState(int shopId) {
		// A key that was never saved reads as 0, which means not purchased.
		int shopPurchaseStateInt = PlayerPrefs.GetInt (GetShopPurchaseStateSaveKey (shopId), 0);
		return shopPurchaseStateInt == 1;
	}

	public void SetShopPurchaseState(int shopId, bool flag) {
		int shopPurchaseStateInt = (flag) ? 1 : 0;
		PlayerPrefs.SetInt (GetShopPurchaseStateSaveKey(shopId), shopPurchaseStateInt);
		PlayerPrefs.Save ();
	}

	private string GetShopPurchaseStateSaveKey(int shopId) {
		return SHOP_PURCHASE_STATE_SAVE_KEY + "_" + shopId;
	}

	private bool IsDoneFirstVideo() {
		int firstVideoDoneInt = PlayerPrefs.GetInt (FIRST_VIDEO_DONE_SAVE_KEY, 0);
		return firstVideoDoneInt == 1;
	}

	private void SetFirstVideoDone() {
		PlayerPrefs.SetInt (FIRST_VIDEO_DONE_SAVE_KEY, 1);
		PlayerPrefs.Save ();
	}

}
