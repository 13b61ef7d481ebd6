/*
 * Shows the walk tutorial, and marks a walk id as bought by saving 1 under the key plus "_" and
 * the id, writing the settings at once.
 */
using UnityEngine;

public class WalkManager : MonoBehaviour
{
    private const string AVAILABLE_WALK_ID_SAVE_KEY = "AVAILABLE_WALK_ID_SAVE_KEY"; // _{id}

    public void ShowWalkTutorial()
    {
        TutorialManager.Show("walk");
    }

    public void SetWalkIdAvailable(int walkId)
    {
        PlayerPrefs.SetInt(AVAILABLE_WALK_ID_SAVE_KEY + "_" + walkId, 1);
        PlayerPrefs.Save();
    }
}
