/*
 * Persists on/off settings in PlayerPrefs and applies them to the game. Start replays every TYPE
 * once so stored settings take effect at launch. The toggle and set methods save first and then
 * call OnConfigValueChange, which reads the value back from PlayerPrefs.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour
{
    private const string CONFIG_SAVE_KEY = "CONFIG_SAVE_KEY";

    public enum TYPE
    {
        SOUND
    }

    void Start()
    {
        // Call all methods when initialize.
        foreach (TYPE type in System.Enum.GetValues(typeof(TYPE)))
        {
            OnConfigValueChange(type);
        }
    }

    public bool GetConfigFlag(TYPE type)
    {
        int flag = PlayerPrefs.GetInt(GetConfigSaveKey(type), 0);
        // Only a stored 1 counts as on, and a missing key reads 0, so each setting starts off.
        return flag == 1;
    }

    public void ToggleConfigFlag(TYPE type)
    {
        int flag = !GetConfigFlag(type) ? 1 : 0;
        PlayerPrefs.SetInt(GetConfigSaveKey(type), flag);
        PlayerPrefs.Save();
        OnConfigValueChange(type);
    }

    public int GetConfigIntValue(TYPE type)
    {
        // This reads the same key as the flag, so any stored value other than 1 later reads as
        // off.
        return PlayerPrefs.GetInt(GetConfigSaveKey(type));
    }

    public void SetConfigIntValue(TYPE type, int value)
    {
        PlayerPrefs.SetInt(GetConfigSaveKey(type), value);
        PlayerPrefs.Save();
        OnConfigValueChange(type);
    }

    private void OnConfigValueChange(TYPE type)
    {
        switch (type)
        {
            case TYPE.SOUND:
                // For SOUND a set flag means muted, and background music stops at once.
                if (GetConfigFlag(type))
                {
                    AudioManager.Instance.MuteMode = true;
                    AudioManager.Instance.StopBgmImmediately();
                }
                else
                {
                    AudioManager.Instance.MuteMode = false;
                }
                break;
                
        }
    }

    private string GetConfigSaveKey(TYPE type)
    {
        return CONFIG_SAVE_KEY + type.ToString();
    }
}
