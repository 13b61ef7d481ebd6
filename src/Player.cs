/*
 * Each frame with no target, takes the first food from FoodManager; it then turns to face it and
 * moves its whole body so that the mouth point closes in on the food. FoodEatEnd clears the target
 * so the next frame picks again. A tap advances TrickManager's current trick and fires that
 * trick's animation trigger; the player's name is kept in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dog: walks to the first food until its mouth ("mouse_pos") reaches it, and performs the
/// next trick when tapped.
/// </summary>
public class Player : MonoBehaviour
{
    public bool isFlip;

    private const string PLAYER_NAME_SAVE_KEY = "PLAYER_NAME_SAVE_KEY";
    private float walkSpeed = 3f;
    private GameObject mousePosObj;
    private GameObject walkTargetFood;
    private FoodManager foodManager;
    private GrowManager growManager;
    private TrickManager trickManager;

    void Start()
    {
        // The lookup is by name across the whole scene, not under this object.
        mousePosObj = GameObject.Find("mouse_pos");
        foodManager = FindObjectOfType<FoodManager>();
        growManager = FindObjectOfType<GrowManager>();
        trickManager = FindObjectOfType<TrickManager>();
    }

    void Update()
    {
        // A target that was destroyed also compares as null here, so a new first food is picked.
        if (walkTargetFood == null)
        {
            List<GameObject> foodObjList = foodManager.GetFoodObjList();
            if (foodObjList.Count == 0)
            {
                return;
            }
            walkTargetFood = foodObjList[0];
        }

        //餌の方を向く
        bool isFoodRight = walkTargetFood.transform.position.x > transform.position.x;
        // The scale is refreshed only when the facing side changes, not on every frame.
        if (isFlip != isFoodRight)
        {
            isFlip = isFoodRight;
            growManager.UpdatePlayerScale();
        }

        //口が餌に届くまで歩く
        Vector3 mousePos = mousePosObj.transform.position;
        // MoveTowards steps the mouth at most walkSpeed * deltaTime toward the food, and adding
        // that step less the mouth's old position moves the body by the same vector; at 3 per
        // second and 0.1 s a frame the mouth moves 0.3, stopping exactly on the food once closer.
        transform.position += Vector3.MoveTowards(mousePos, walkTargetFood.transform.position, walkSpeed * Time.deltaTime) - mousePos;
    }

    public void FoodEatEnd()
    {
        walkTargetFood = null;
    }

    public void OnPlayerClick()
    {
        trickManager.ProgressCurrentTrickId();
        string trigger = trickManager.GetCurrentTrickTrigger();
        // An empty trigger plays no animation.
        if (trigger != string.Empty)
        {
            GetComponent<Animator>().SetTrigger(trigger);
        }
    }

    public string GetPlayerName()
    {
        return PlayerPrefs.GetString(PLAYER_NAME_SAVE_KEY, Define.DEFAULT_PLAYER_NAME);
    }

    public void SetPlayerName(string playerName)
    {
        PlayerPrefs.SetString(PLAYER_NAME_SAVE_KEY, playerName);
        PlayerPrefs.Save();
    }
}
