/*
 * Sends data-transfer requests to a server and shows the outcome in dialogs. AddData asks for
 * confirmation, sends the player name and a short locally stored user id, then shows the title and
 * text from the reply. StartGetData opens the code input panel, whose OK calls GetData; GetData
 * sends the code, sets the player name from the reply and reloads the scene. Both requests go
 * through GetJson, which hands its callback the reply body or an empty string on failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;
using System.Text;

[System.Serializable]
public class DataTransferAddResult
{
    public string title;
    public string text;
    public string code;
}

[System.Serializable]
public class DataTransferGetResult
{
    public string date_text;
    public string name;
}

public class DataTransferManager : MonoBehaviour
{
    public GameObject codeInputPanelPrefab;
    public GameObject parentCanvas;

    private const string USER_ID_SAVE_KEY = "USER_ID_SAVE_KEY";

    public void AddData()
    {
        bool isLangJa = Application.systemLanguage == SystemLanguage.Japanese;
        
        string dialogText = isLangJa ? "这是在换手机之前暂时保存数据，之后用其他手机恢复数据的功能。\n要保存数据，发行换机号码吗？" : "Do you want to save your current data and get save-code?";
        
        Dialog.ShowSelectDialog(dialogText, (dialogResult)=> {
            if (dialogResult)
            {
                // Endpoint URLs already end in a query string, so parameters are appended with
                // "&". The name is URL-escaped, while the user id is hex digits and needs no
                // escaping.
                string requestURL = Define.DATA_TRANSFER_ADD_URL;
                requestURL += "&name="+WWW.EscapeURL(FindObjectOfType<Player>().GetPlayerName());
                requestURL += "&user_id="+GetUserId();
                
                Debug.Log(requestURL);
                StartCoroutine(GetJson(requestURL, (string resultText)=>{
                    // GetJson reports every failure as an empty string, so this branch covers both
                    // network errors and replies that are not JSON.
                    if (resultText != string.Empty)
                    {
                        DataTransferAddResult resultData = JsonMapper.ToObject<DataTransferAddResult>(resultText);
                        Dialog.ShowNormalDialog(resultData.title, resultData.text);
                    }
                    else
                    {
                        Dialog.ShowTitleDialog(isLangJa ? "发现了故障" : "An error has occured.");
                    }
                }));
            }
        });
        

    }

    public void StartGetData()
    {
        
        GameObject prefab = Instantiate(codeInputPanelPrefab);
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under the canvas.
        prefab.transform.SetParent(parentCanvas.transform, false);
    }

    public void GetData(string code)
    {
        
        bool isLangJa = Application.systemLanguage == SystemLanguage.Japanese;
        
        string requestURL = Define.DATA_TRANSFER_GET_URL;
        requestURL += "&code="+WWW.EscapeURL(code);
        
        StartCoroutine(GetJson(requestURL, (string resultText)=>{
            if (resultText != string.Empty)
            {
                DataTransferGetResult resultData = JsonMapper.ToObject<DataTransferGetResult>(resultText);
                
                string dialogText = resultData.name + "\n" + resultData.date_text;
                // The restored name is applied before the dialog opens, and any answer reloads the
                // current scene.
                FindObjectOfType<Player>().SetPlayerName(resultData.name);
                
                DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
                DialogManager.Instance.ShowSubmitDialog(isLangJa ? "输入号码成功，将进行数据恢复。" : "Your data was successfully restored.", (bool dialogResult) => {
                    Application.LoadLevel(Application.loadedLevelName);
                });
            }
            else
            {
                Dialog.ShowTitleDialog(isLangJa ? "输入号码失败，请再次尝试。" : "An error has occured.");
            }
        }));
    }
    
    private IEnumerator GetJson(string url, System.Action<string> callback)
    {
        WWW www = new WWW(url);
        yield return www;

        // A reply counts as success only if there is no error and its body looks like JSON.
        if( www.error == null && IsJson(www.text))
        {
            callback(www.text);
        }else{
            Debug.Log(www.error);
            callback(string.Empty);
        }
    }

    private bool IsJson(string input)
    {
        // Only the outer brackets are checked after trimming whitespace: " {"a":1} " passes and
        // "<html>" fails. A body that is malformed inside still passes and may then fail in
        // JsonMapper.
        input = input.Trim();
        return input.StartsWith("{") && input.EndsWith("}") 
               || input.StartsWith("[") && input.EndsWith("]");
    }

    private string GetUserId()
    {
        string userId = PlayerPrefs.GetString(USER_ID_SAVE_KEY);
        if (userId == string.Empty)
        {
            // The "N" format writes the GUID as 32 hex digits with no hyphens. The first 5 are
            // kept and stored, so later requests reuse the same id.
            userId = System.Guid.NewGuid().ToString("N").Substring(0, 5);
            PlayerPrefs.SetString(USER_ID_SAVE_KEY, userId);
        }
        return userId;
    }
}
