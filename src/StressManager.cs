/*
 * Tracks a stress percentage from 0 to 100 that rises with real elapsed time and is kept in
 * PlayerPrefs, together with a last-update time kept by TimeManager. The value is worked out only
 * when it is read: _getStressParam adds 100 points per seven days of elapsed time to the saved
 * value and writes the result back when it has changed. Update refreshes the label once a minute
 * unless AppManager is waiting or resetting.
 */
using UnityEngine;
using UnityEngine.UI;

public class StressManager : MonoBehaviour {
	public Text stressText;

	float updateIntervalCount = 0.0f;

	AppManager appManager;
	Player player;

	// セーブデータキー
	string lastStressParamUpdateDateSaveKey = "lastStressParamUpdateDate";
	string stressParamSaveKey = "stressParam";

	float UPDATE_INTERVAL_SEC = 60.0f;

	// Use this for initialization
	void Start () {
		appManager = FindObjectOfType<AppManager>();
		player = FindObjectOfType<Player>();
	}
	
	// Update is called once per frame
	void Update () {
		// 一定時間ごとにストレス値の更新処理を走らせる
		updateIntervalCount += Time.deltaTime;
		// While the app state blocks the refresh, the counter is not reset, so the label updates
		// on the first frame after the state changes.
		if (updateIntervalCount > UPDATE_INTERVAL_SEC) {
			if (appManager.state == AppManager.STATE.CANT_UPDATE_WAITING || appManager.state == AppManager.STATE.RESET) {
				return;
			}
			updateIntervalCount = 0;
			_updateStressText ();
		}
	}

	// ストレス値表記変更処理
	public void updateStressText() {
		_updateStressText ();
	}

	// ストレス値表記変更処理
	void _updateStressText() {
		int stressParam = _getStressParam ();
		stressText.text = stressParam + "%";
		// At 50 percent and above the label turns red.
		if (stressParam >= 50) {
			stressText.color = Color.red;
		} else {
			stressText.color = Color.black;
		}
	}

	// ストレス値を返却
	public int GetStressParam() {
		return _getStressParam ();
	}

	// private

	int _getSavedStressParam() {
		// A player with no saved value starts at 30.
		return PlayerPrefs.GetInt(stressParamSaveKey, 30);
	}

	void _setSavedStressParam(int num) {
		var newNum = Mathf.Clamp (num, 0, 100);
		PlayerPrefs.SetInt(stressParamSaveKey, newNum);
		// Every save also stamps the time as now, so growth counts from the moment of the save.
		_updateLastStressParamUpdateDateString();
	}

	void _updateLastStressParamUpdateDateString() {
		TimeManager.updateLastSaveDate (lastStressParamUpdateDateSaveKey);
	}

	double _getPassedSecFromLastStressParamUpdateDate() {
		return TimeManager.getPassedSecFromLastSaveDate (lastStressParamUpdateDateSaveKey);
	}

	int _getStressParam() {
		double passedSec = _getPassedSecFromLastStressParamUpdateDate ();
		var savedParam = _getSavedStressParam ();
		// The result is truncated to whole percent. For example, a saved 30 plus 3.5 days, which
		// is half of the seven-day period, gives 30 + 50 = 80.
		var stressParam = savedParam + (int)(passedSec / _getDeathStressSeconds() * 100);
		stressParam = Mathf.Clamp (stressParam, 0, 100);
		// The value is written back only when it changed, so reads that gain less than one percent
		// leave the clock alone and the time keeps adding up.
		if (stressParam != savedParam) {
			_setSavedStressParam(stressParam);
			// The clock keeps the part of a percent not counted yet, so that time still counts later.
			TimeManager.updateLastSaveDate (lastStressParamUpdateDateSaveKey, passedSec % (_getDeathStressSeconds() / 100));
		}
		return stressParam;
	}

	double _getDeathStressSeconds() {
		double SCALE = 1.0f;
		return TimeManager.ONE_DAY_SECONDS * 7 * SCALE;
	}

	// パブリック

	// 何秒後に指定ストレスになるか取得
	public double getStressNoticeSeconds(int per) {
		// Each percent takes one hundredth of the seven-day period; at stress 40, asking for 50
		// gives 10 hundredths, or 0.7 days. The result is negative when stress is already above
		// per. The read can also save a new value.
		int stressParam = _getStressParam ();
		int addParamPer = per - stressParam;
		return (_getDeathStressSeconds() / 100f) * addParamPer;
	}

	// 初期化
	public void Initialize(){
		// Resets stress to the starting value of 30 and restarts the clock.
		_setSavedStressParam (30);
	}

	// クリア
	public void ClearStress() {
		_setSavedStressParam(0);
		_updateStressText ();
	}
}
