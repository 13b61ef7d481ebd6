/*
 * Sends the first launch to the "push" scene and every later launch to "default", using a saved
 * flag.
 */
using UnityEngine;
using LitJson;

public class FirstSceneManager : MonoBehaviour
{
    private const string INIT_BOOT_SAVE_KEY = "INIT_BOOT_SAVE_KEY";
    void Start()
    {
        //At the init boot, open the push scene
        if (PlayerPrefs.GetInt(INIT_BOOT_SAVE_KEY, 0) == 0)
        {
            PlayerPrefs.SetInt(INIT_BOOT_SAVE_KEY, 1);
            // The flag is written to disk before the next scene loads.
            PlayerPrefs.Save();
            Application.LoadLevel("push");
        }
        else
        {
            Application.LoadLevel("default");
        }
    }
}
