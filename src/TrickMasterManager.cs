using System.Collections.Generic;

public class TrickMaster {
	public int id;
	public string name;
	public string trigger;
	public bool isDefaultOpen;
}

/// <summary>
/// Ids run from 1 with no gap; the others than the first are opened by the shop's trick items.
/// </summary>
public class TrickMasterManager {
	public static readonly TrickMasterManager Instance = new TrickMasterManager ();

	private List<TrickMaster> masterList = new List<TrickMaster> {
		new TrickMaster { id = 1, name = "坐下", trigger = "sit", isDefaultOpen = true },
		new TrickMaster { id = 2, name = "握手", trigger = "hand", isDefaultOpen = false },
		new TrickMaster { id = 3, name = "转圈", trigger = "turn", isDefaultOpen = false },
	};

	public TrickMaster Get(int id) {
		return masterList.Find (master => master.id == id);
	}

	public bool IsExist(int id) {
		return Get (id) != null;
	}
}
