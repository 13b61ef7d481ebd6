/*
 * Holds the shop's seven fixed items in one shared instance; each has a price in points and a type
 * whose typeId says what it opens, e.g. trick with typeId 2 for the trick with id 2. GetAll
 * returns the list itself, and Get finds an item by shopId, giving null when none matches.
 */
using System.Collections.Generic;

public class ShopMaster {
	public int shopId;
	public string categoryTitle;
	public string name;
	public int price;
	// bgm, walk, trick, itemPer, menu_name, menu_watch
	public string type;
	/// <summary>
	/// Both menu types carry typeId 0.
	/// </summary>
	public int typeId;
}

public class ShopMasterManager {
	public static readonly ShopMasterManager Instance = new ShopMasterManager ();

	private List<ShopMaster> masterList = new List<ShopMaster> {
		new ShopMaster { shopId = 1, categoryTitle = "才艺", name = "握手", price = 100, type = "trick", typeId = 2 },
		new ShopMaster { shopId = 2, categoryTitle = "才艺", name = "转圈", price = 200, type = "trick", typeId = 3 },
		new ShopMaster { shopId = 3, categoryTitle = "BGM", name = "悠闲的午后", price = 300, type = "bgm", typeId = 2 },
		new ShopMaster { shopId = 4, categoryTitle = "散步", name = "海边", price = 500, type = "walk", typeId = 2 },
		new ShopMaster { shopId = 5, categoryTitle = "道具", name = "遗失物发现率", price = 400, type = "itemPer", typeId = 5 },
		new ShopMaster { shopId = 6, categoryTitle = "菜单", name = "改名", price = 150, type = "menu_name", typeId = 0 },
		new ShopMaster { shopId = 7, categoryTitle = "菜单", name = "鉴赏模式", price = 150, type = "menu_watch", typeId = 0 },
	};

	public List<ShopMaster> GetAll() {
		return masterList;
	}

	public ShopMaster Get(int shopId) {
		return masterList.Find (master => master.shopId == shopId);
	}
}
