/*
 * Modal dialog built from a Resources prefab. Callers use createInstance, then SetData to fill the
 * text and buttons, then Show to play the open tween and store the callback. A button click plays
 * the tween in reverse, waits its duration, reports the button number and destroys the dialog.
 */
using System.Collections.Generic;
using System.Collections;
using uTools;
using UnityEngine;
using UnityEngine.UI;

public class DefaultDialog : MonoBehaviour
{
    public GameObject buttonPrefab;
    public GameObject buttonParentObj;
    public Text titleText;
    public Text bodyText;
    public uTweenScale utScale;

    private static string prefabPath = "Prefab/DefaultDialog";
    public static DefaultDialog createInstance()
    {
        var prefab = (GameObject)Resources.Load(prefabPath);
        GameObject instanceObj = GameObject.Instantiate(prefab);
        return instanceObj.GetComponent<DefaultDialog>();
    }
    private System.Action<int> buttonClickCallback;
    private List<GameObject> buttonObjList = new List<GameObject>();
    private bool isClosing;


    public void SetData(string title, string body, List<string> buttonTitleList)
    {
        titleText.text = title;
        if (title == string.Empty)
        {
            titleText.gameObject.SetActive(false);
        }
        bodyText.text = body;
        if (body == string.Empty)
        {
            bodyText.gameObject.SetActive(false);
        }
        for (int i=0; i < buttonTitleList.Count; i++)
        {
            // Buttons are made from the last title to the first. For 3 titles, i = 0 makes button
            // "3" for titles[2] and i = 2 makes button "1" for titles[0]. Button numbers are
            // therefore title index + 1, while buttonObjList and the sibling order run reversed.
            int index = buttonTitleList.Count - i - 1;
            int buttonNo = buttonTitleList.Count - i;
            GameObject button = GameObject.Instantiate(buttonPrefab);
            button.transform.SetParent(buttonParentObj.transform, false);
            button.GetComponentInChildren<Text>().text = buttonTitleList[index];
            button.name = buttonNo.ToString();
            button.GetComponent<Button>().onClick.AddListener( ()=>{
                // The number is read back from the object name, so renaming a button changes what
                // the callback receives.
                this.OnButtonClick(int.Parse(button.name));
            });
            buttonObjList.Add (button);
        }
    }

    public void Show(System.Action<int> callback)
    {
        utScale.Play(uTools.PlayDirection.Forward);
        // A click that comes before Show finds no callback and only closes the dialog.
        this.buttonClickCallback = callback;
    }

    public void OnButtonClick(int buttonNo = 0)
    {
        // A tap while the dialog is already closing is ignored, so the callback runs once.
        if (isClosing)
        {
            return;
        }
        isClosing = true;
        utScale.Play(uTools.PlayDirection.Reverse);
        StartCoroutine(Delay(utScale.duration, ()=>{
            if (buttonClickCallback != null)
            {
                buttonClickCallback(buttonNo);
            }
            Destroy(gameObject);
        }));
    }

    IEnumerator Delay(float sec, System.Action callback)
    {
        yield return new WaitForSeconds(sec);
        callback();
    }

    /// <summary>
    /// This indexes buttonObjList, which is reversed, so 0 is the button for the last title;
    /// out-of-range indexes do nothing. The added tween pulses the button's scale between 1.02 and
    /// 1.0 every 0.5 s.
    /// </summary>
    public void SetButtonTween(int buttonIndex)
    {
        if (buttonIndex < 0 || buttonObjList.Count <= buttonIndex)
        {
            return;
        }

        var button = buttonObjList[buttonIndex];
        var tween = button.AddComponent<uTweenScale>();
        tween.duration = 0.5f;
        tween.from = new Vector3(1.02f, 1.02f, 1.0f);
        tween.to = new Vector3(1.0f, 1.0f, 1.0f);
        tween.easeType = EaseType.easeInQuad;
        tween.loopStyle = LoopStyle.PingPong;
    }
}
