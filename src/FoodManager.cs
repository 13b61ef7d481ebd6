/*
 * Tracks the dog's hunger as a percent from 0 to 100, saved in PlayerPrefs together with the time
 * of its last update. The value falls with elapsed time; every read recomputes it from the saved
 * value and clock and writes it back, and eating adds 10. The class also spawns falling food and
 * keeps a list of food objects so they can be cleared. The on-screen text is refreshed every 60 s
 * and after each meal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FoodManager : MonoBehaviour
{
    public GameObject foodPrefab;
    public Text foodText;
    private float updateIntervalCount;
    private AppManager appManager;
    private Player player;
    private List<GameObject> foodObjList = new List<GameObject>();

    private string lastHungryParamUpdateDateSaveKey = "lastHungryParamUpdateDate";
    private string hungryParamSaveKey = "hungryParam";

    private float UPDATE_INTERVAL_SEC = 60f;

    // Use this for initialization
    void Start()
    {
        appManager = FindObjectOfType<AppManager>();
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        //食事パラメータの更新
        updateIntervalCount += Time.deltaTime;
        if (updateIntervalCount > UPDATE_INTERVAL_SEC)
        {
            // In these states the counter is not reset, so the refresh is tried again each frame
            // until the state changes.
            if(appManager.state == AppManager.STATE.CANT_UPDATE_WAITING || appManager.state == AppManager.STATE.RESET)
            {
                return;
            }
            updateIntervalCount = 0f;
            _updateFoodText();
        }
    }

    //外から強制的に食事テキストを更新できる関数
    public void updateFoodText()
    {
        _updateFoodText();
    }

    private void _updateFoodText()
    {
        int hungryParam = _getHungryParam();

        foodText.text = hungryParam.ToString() + "%";
        if (hungryParam <= 50)
        {
            foodText.color = Color.red;
        }
        else
        {
            foodText.color = Color.black;
        }
    }

    public void PostFood()
    {
        // Food starts above the screen at a random x in [-2.7, 2.7] and drops with a bounce to a
        // random y in [-3.4, 2.4].
        Vector2 pos = new Vector2(Random.Range(-2.7f, 2.7f), 6f);
        GameObject foodObj = Instantiate(foodPrefab, pos, this.transform.rotation);

        iTween.MoveTo(foodObj, iTween.Hash("y", Random.Range(-3.4f, 2.4f)
                                           , "easeType", "easeOutBounce"
            , "speed", 7f
        ));
        AudioManager.Instance.PlaySe("jump12", 0.8f, 0.6f);

        foodObj.name = "food";
        // Copying the player's scale also copies a negative x when the player is flipped.
        foodObj.transform.localScale = player.transform.localScale;
        // Food is tracked only after 0.3 s, and only if it was not eaten before then; food cleared
        // before then is not removed from the scene.
        InstantTimer.Instance.Wait(0.3f, ()=>{
            if (foodObj != null)
            {
                this.AddCurrentFood(foodObj);
            }
        });
    }

    /// <summary>
    /// あとで自動削除用のリストに食べ物を追加する
    /// </summary>
    /// <param name="foodObj">Food object.</param>
    private void AddCurrentFood(GameObject foodObj)
    {
        foodObjList.Add(foodObj);
    }

    public void MinusCurrentFood(GameObject foodObj)
    {
        foodObjList.Remove(foodObj);
    }

    public void DestroyAllFood()
    {
        for (int i = 0; i < foodObjList.Count; i++)
        {
            Destroy(foodObjList[i]);
        }
        foodObjList.Clear();
    }

    /// <summary>
    /// Foodがキャンバス上に存在するかどうか
    /// </summary>
    /// <returns></returns>
    public bool IsFoodExist()
    {
        return foodObjList.Count > 0;
    }

    public List<GameObject> GetFoodObjList()
    {
        // This returns the list itself, so changes made by callers alter the tracked set.
        return foodObjList;
    }

    public void EatFood()
    {
        // Hunger rises 1.6 s later, while Player.FoodEatEnd is called right away.
        StartCoroutine(DelayAddHungryParam());

        FindObjectOfType<Player>().FoodEatEnd();
    }

    private IEnumerator DelayAddHungryParam()
    {
        yield return new WaitForSeconds(1.6f);

        int hungryParam = _getHungryParam();
        hungryParam += 10;
        _setSavedHungryParam(hungryParam);
        _updateFoodText();

        // The check uses the unclamped sum, so 95 + 10 = 105 also shows the walk tutorial even
        // though 100 is stored.
        if (hungryParam >= 100)
        {
            FindObjectOfType<WalkManager>().ShowWalkTutorial();
        }
    }

    private int _getSavedHungryParam()
    {
        // A missing key gives 70, the starting hunger.
        return PlayerPrefs.GetInt(hungryParamSaveKey, 70);
    }

    private void _setSavedHungryParam(int num)
    {
        num = Mathf.Clamp(num, 0, 100);
        PlayerPrefs.SetInt(hungryParamSaveKey, num);
        // Every write also moves the last-update clock to now.
        _updateLastHungryParamUpdateDateString();
    }

    private void _updateLastHungryParamUpdateDateString()
    {
        TimeManager.updateLastSaveDate(lastHungryParamUpdateDateSaveKey);
    }

    private double _getPassedSecFromLastHungryParamUpdateDate()
    {
        return TimeManager.getPassedSecFromLastSaveDate(lastHungryParamUpdateDateSaveKey);
    }

    //0～100で返す
    private int _getHungryParam()
    {
        //最後に減算更新した時から現在までの秒数
        double diffSec = _getPassedSecFromLastHungryParamUpdateDate();

        //食事パラメーター保存値
        int savedHungryParam = _getSavedHungryParam();

        //減算パラメーター
        int currentHungryParam = savedHungryParam - (int)(diffSec / _getDeathHungrySeconds() * 100.0);
        currentHungryParam = Mathf.Max(currentHungryParam, 0);

        //変更点があったときだけ再度セットする
        if (currentHungryParam != savedHungryParam)
        {
            _setSavedHungryParam(currentHungryParam);
            // The clock keeps the part of a percent not counted yet, so that time still counts later.
            TimeManager.updateLastSaveDate(lastHungryParamUpdateDateSaveKey, diffSec % (_getDeathHungrySeconds() / 100));
        }

        return currentHungryParam;
    }

    public int GetHungryParam()
    {
        return _getHungryParam();
    }

    private double _getDeathHungrySeconds()
    {
        //食事パラメータが100から0になるまでの秒数（4日）
        return TimeManager.ONE_DAY_SECONDS * 4;
    }



    //食事パラメータがper以下になる必要がある秒数
    public double getHungryNoticeSeconds(int per)
    {
        int nowPer = _getHungryParam();
        //差を求める
        int diffPer = nowPer - per;

        // Returns the seconds until hunger reaches per: now 70 and per 30 gives 40 x 3456 = 138240
        // s. The result is negative when hunger is already below per.
        return _getDeathHungrySeconds() / 100 * diffPer;
    }

    public void Initialize()
    {
        // This also resets the clock, through _setSavedHungryParam.
        _setSavedHungryParam(70);
    }
}
