/*
 * Opens the standard dialogs on DefaultDialog: ShowNormalDialog has one button, ShowTitleDialog is
 * the same with an empty body, and ShowSelectDialog has two buttons and turns the button number
 * into a bool. All of them go through Show, which creates the dialog, sets its texts and buttons,
 * then shows it with the callback.
 */
using System.Collections.Generic;

/// <summary>
/// Opens DefaultDialog with the game's standard buttons; callbacks get the button number, 1 for
/// the first.
/// </summary>
public static class Dialog
{
    public static void ShowNormalDialog(string title, string body, System.Action<int> callback = null)
    {
        Show(title, body, new List<string> { Define.NORMAL_DIALOG_SELECT_TEXT_1 }, callback);
    }

    public static void ShowTitleDialog(string title, System.Action<int> callback = null)
    {
        ShowNormalDialog(title, string.Empty, callback);
    }

    public static void ShowSelectDialog(string body, System.Action<bool> callback)
    {
        var buttonTitleList = new List<string> { Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2 };
        // Button 1, the first text, gives true; any other number gives false.
        Show(string.Empty, body, buttonTitleList, buttonNo => callback(buttonNo == 1));
    }

    private static void Show(string title, string body, List<string> buttonTitleList, System.Action<int> callback)
    {
        DefaultDialog dialog = DefaultDialog.createInstance();
        dialog.SetData(title, body, buttonTitleList);
        dialog.Show(callback);
    }
}
