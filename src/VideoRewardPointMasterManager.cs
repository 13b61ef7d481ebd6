/*
 * Lists the six point results of a watched video ad in one shared instance; GetRandomResult picks
 * one with equal chance, and GetForceFirstResult gives the row marked isForceFirst, the 100-point
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class VideoRewardPointMaster {
	public int pt;
	// 初回の動画で必ず出る結果
	public bool isForceFirst;
}

public class VideoRewardPointMasterManager {
	public static readonly VideoRewardPointMasterManager Instance = new VideoRewardPointMasterManager ();

	private List<VideoRewardPointMaster> masterList = new List<VideoRewardPointMaster> {
		new VideoRewardPointMaster { pt = 15 },
		new VideoRewardPointMaster { pt = 30 },
		new VideoRewardPointMaster { pt = 50 },
		new VideoRewardPointMaster { pt = 100, isForceFirst = true },
		new VideoRewardPointMaster { pt = 300 },
		new VideoRewardPointMaster { pt = 1000 },
	};

	public List<VideoRewardPointMaster> GetAll() {
		return masterList;
	}

	public VideoRewardPointMaster GetRandomResult() {
		// Unity's integer Random.Range excludes the maximum, so the index runs from 0 to 5.
		return masterList [Random.Range (0, masterList.Count)];
	}

	public VideoRewardPointMaster GetForceFirstResult() {
		return masterList.Find (master => master.isForceFirst);
	}
}
