/*
 * Keeps the dog's weight in grams between 1000 and 3000 in PlayerPrefs, with a saved time of the
 * last change, and maps it to a sprite scale from 0.5 to 1.0. SetPlayerScaleAndDispDialog picks
 * one outcome per call: a loss if hunger is at 0 or stress at 100, otherwise growth for the time
 * passed. It shows a dialog when the change is at least 1 g. UpdatePlayerScale and UpdateSizeText
 * only read the saved size.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowManager : MonoBehaviour
{
    public GameObject player;
    public Text sizeText;

    private const int DEFAULT_SIZE = 1000;
    private const int MAX_SIZE = 3000;
    private const float DEFAULT_SCALE = 0.5f;
    private const float MAX_SCALE = 1.0f;
    private AppManager appManager;
    private StressManager stressManager;
    private FoodManager foodManager;

    private const string LAST_SIZE_SAVE_DATE_SAVE_KEY = "LAST_SIZE_SAVE_DATE_SAVE_KEY";

    private const string SIZE_SAVE_KEY = "SIZE_SAVE_KEY";

    void Awake()
    {
        // These are looked up in Awake, so they are set before this object's Start runs.
        appManager = FindObjectOfType<AppManager>();
        stressManager = FindObjectOfType<StressManager>();
        foodManager = FindObjectOfType<FoodManager>();
    }

    public void SetPlayerScaleAndDispDialog()
    {


        //空腹チェック
        if(foodManager.GetHungryParam() <= 0)
        {
            int loseSize = GetLoseSize(25);
            this.DispLoseDialog(loseSize, "狗狗太饿了……\n接下来请定时喂它吃饭。");
            return;
        }

        //ストレスチェック
        if(stressManager.GetStressParam() >= 100)
        {
            int loseSize = GetLoseSize(25);
            this.DispLoseDialog(loseSize, "狗狗压力太大了……\n接下来请多多带它出门。");
            return;
        }



        int growSize = GetGrowSize();
        DispGrowDialog(growSize);
    }

    void DispGrowDialog(int growSize)
    {
        if (growSize < 1)
        {
            return;
        }

        string playerName = FindObjectOfType<Player>().GetPlayerName();
        string title = playerName + "成长了！";

        string bodyText = "在不经意间\n"+growSize+"克\n体重增加！";

        Dialog.ShowNormalDialog(title, bodyText);
    }

    private void DispLoseDialog(int loseSize, string dialogText)
    {
        if (loseSize < 1)
        {
            return;
        }
        string playerName = FindObjectOfType<Player>().GetPlayerName();
        string title = playerName + "它" + loseSize + "克体重减少……";

        Dialog.ShowNormalDialog(title, dialogText);
    }

    public void UpdateSizeText()
    {
        sizeText.text = this.GetSize().ToString()+"克";
    }

    public void UpdatePlayerScale()
    {
        float playerScale = this.GetScaleFromSize(this.GetSize());
        float revisedXScale = playerScale;
        // Negating x mirrors the sprite while keeping its size.
        if (player.GetComponent<Player>().isFlip)
        {
            revisedXScale *= -1;
        }
        player.transform.localScale = new Vector3(revisedXScale, playerScale, playerScale);
    }

    /// <summary>
    /// サイズを更新して、成長した分を返す
    /// </summary>
    /// <returns>The grow size.</returns>
    private int GetGrowSize()
    {

        int currentSize = GetSize();

        if (currentSize >= MAX_SIZE)
        {
            // At the cap the clock is still reset, so time spent at 3000 g is never counted later.
            TimeManager.updateLastSaveDate(LAST_SIZE_SAVE_DATE_SAVE_KEY);
            return 0;
        }


        //前回の保存日から何秒経過したか
        double passedSec = TimeManager.getPassedSecFromLastSaveDate(LAST_SIZE_SAVE_DATE_SAVE_KEY);

        //2000/1年間で成長
        int growAmount = (int)(passedSec / (TimeManager.ONE_DAY_SECONDS * 365) * 2000);

        // Below about 15768 s growAmount is 0 and the clock is left alone, so short intervals add
        // up across calls.
        if (growAmount > 0)
        {
            //加算
            int sumSize = currentSize + growAmount;
            //成長は3000gが最大
            sumSize = Mathf.Clamp(sumSize, DEFAULT_SIZE, MAX_SIZE);

            SetSize(sumSize);
            // For example, 2998 + 5 is clamped to 3000, so 2 is returned.
            growAmount = sumSize - currentSize;

            TimeManager.updateLastSaveDate(LAST_SIZE_SAVE_DATE_SAVE_KEY);
        }

        // Returns what was actually added, which is less than the raw amount near the cap.
        return growAmount;
    }

    /// <summary>
    /// サイズを減らして、減少した分を返す
    /// </summary>
    /// <returns>The lose size.</returns>
    private int GetLoseSize(int losePer = 25)
    {
        int currentSize = GetSize();

        if (currentSize <= DEFAULT_SIZE)
        {
            // At or below 1000 g nothing is lost, but the clock still resets.
            TimeManager.updateLastSaveDate(LAST_SIZE_SAVE_DATE_SAVE_KEY);
            return 0;
        }

        //前回の保存日から何秒経過したか
        double passedSec = TimeManager.getPassedSecFromLastSaveDate(LAST_SIZE_SAVE_DATE_SAVE_KEY);

        //何もされないで1日経ってたらだめ
        if (passedSec < TimeManager.ONE_DAY_SECONDS)
        {
            return 0;
        }

        //初期サイズを超えた分のlosePer%減少
        int overDefaultSize = currentSize - DEFAULT_SIZE;

        // The loss is 25% of the weight above 1000 g: at 2000 g, 1000 x 25 / 100 = 250, leaving
        // 1750 g.
        int downSize = overDefaultSize * losePer / 100;

        if (downSize > 0)
        {
            //減算
            int sumSize = currentSize - downSize;
            //減少は1000g以下にしない
            sumSize = Mathf.Clamp(sumSize, DEFAULT_SIZE, MAX_SIZE);

            SetSize(sumSize);

            TimeManager.updateLastSaveDate(LAST_SIZE_SAVE_DATE_SAVE_KEY);
        }

        return downSize;
    }

    private float GetScaleFromSize(int size)
    {
        //スケールは0.5から1.0の間で変化する
        float rate = (float)(size - DEFAULT_SIZE) / (MAX_SIZE - DEFAULT_SIZE);
        return DEFAULT_SCALE + rate * (MAX_SCALE - DEFAULT_SCALE);
    }

    private int GetSize()
    {
        return PlayerPrefs.GetInt(SIZE_SAVE_KEY, DEFAULT_SIZE);
    }

    private void SetSize(int size)
    {
        PlayerPrefs.SetInt(SIZE_SAVE_KEY, size);
        PlayerPrefs.Save();
    }

    public void Initialize()
    {
        this.SetSize(DEFAULT_SIZE);
        // The clock is reset too, so growth counts from now.
        TimeManager.updateLastSaveDate(LAST_SIZE_SAVE_DATE_SAVE_KEY);
    }
}
