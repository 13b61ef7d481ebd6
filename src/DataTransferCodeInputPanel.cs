/*
 * Panel for typing a transfer code. It strips line breaks from the input, and on OK passes the
 * text to DataTransferManager.GetData before destroying itself; cancel only destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataTransferCodeInputPanel : MonoBehaviour
{
    public InputField inputField;

    public void OnTextChange()
    {
        if (inputField.text.Contains("\r") ||
            inputField.text.Contains("\n"))
        {
            // A return key adds CR or LF, so removing them keeps the code on one line before focus
            // is dropped.
            inputField.text = inputField.text.Replace("\r", string.Empty)
                .Replace("\n", string.Empty);
            StartCoroutine(DeselectInputField());
        }
    }
    
    private IEnumerator DeselectInputField()
    {
        // Turning the field off and then on across frames makes it lose focus.
        yield return null;
        inputField.gameObject.SetActive(false);
        yield return null;
        inputField.gameObject.SetActive(true);
    }

    public void OnButtonClick(string buttonName)
    {
        switch (buttonName)
        {
            case "ok":
                FindObjectOfType<DataTransferManager>().GetData(inputField.text);
                Destroy(gameObject);
                break;
            case "cancel":
                Destroy(gameObject);
                break;
        }
    }
}
