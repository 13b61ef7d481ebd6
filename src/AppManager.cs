/*
 * At start, brings the dog's size and the hunger and stress texts up to date through their
 * managers, may show a growth dialog, then shows the "init" tutorial; state starts as NORMAL.
 */
using UnityEngine;

public class AppManager : MonoBehaviour
{
    public enum STATE
    {
        NORMAL,
        CANT_UPDATE_WAITING,
        RESET
    }

    public STATE state = STATE.NORMAL;

    void Start()
    {
        //起動時の成長チェックと表示更新
        GrowManager growManager = FindObjectOfType<GrowManager>();
        growManager.SetPlayerScaleAndDispDialog();
        growManager.UpdatePlayerScale();
        growManager.UpdateSizeText();
        FindObjectOfType<FoodManager>().updateFoodText();
        FindObjectOfType<StressManager>().updateStressText();
        TutorialManager.Show("init");
    }
}
