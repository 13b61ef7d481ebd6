/*
 * Debug overlay for testing. Start destroys the object unless DebugMode is true. While DebugMode
 * is true, OnGUI draws a column of buttons for resetting saves, changing points and testing a
 * notification. "Hide" sets DebugMode false, which stops drawing without destroying the object.
 */
using UnityEngine;
using LitJson;

public class DebugManager : MonoBehaviour
{
    private bool DebugMode = false;
    // Use this for initialization
    void Start()
    {
        if (!DebugMode)
        {
            Destroy(this.gameObject);
        }
    }

    public void OnGUI()
    {
        if (DebugMode)
        {
            int _left = 10;
            int _top = 10;
            // Sizes scale with the screen: at 1000 px high each button is 40 px tall with a 42 px
            // spacing, so button n sits at 10 + 42n.
            int _height = Screen.height / 25;
            int _marginHeight = _height + 2;
            int _width = Screen.width / 3;
            int _n = 0;


            if (GUI.Button(new Rect(_left, _top + _n++*_marginHeight, _width, _height), "All Reset") )
            {
                //-- プロパティで指定した現在のレベルを再読み込みする --
                PlayerPrefs.DeleteAll();
                // Every PlayerPrefs key is deleted first, so the reloaded scene starts from
                // defaults.
                Application.LoadLevel(Application.loadedLevelName);
            }

            if (GUI.Button(new Rect(_left, _top + _n++*_marginHeight, _width, _height), "Point add") )
            {
                GameMoney.Add(500);
            }

            if (GUI.Button(new Rect(_left, _top + _n++*_marginHeight, _width, _height), "Point x 2") )
            {
                // Adding the current balance to itself doubles it.
                GameMoney.Add(GameMoney.Get());
            }

            if (GUI.Button(new Rect(_left, _top + _n++*_marginHeight, _width, _height), "Point Reset") )
            {
                GameMoney.Set(0);
            }

            if (GUI.Button(new Rect(_left, _top + _n++*_marginHeight, _width, _height), "Clear Walk Time") )
            {
            }

            if (GUI.Button(new Rect(_left, _top + _n++*_marginHeight, _width, _height), "Set Notification") )
            {
                Notification.ResetAllLocalNotifications();
                Notification.RegisterLocalNotification(1, 10, "是测试汪汪");
            }
            if(GUI.Button(new Rect(_left, _top + _n++*_marginHeight, _width, _height), "Hide") ){
                DebugMode = false;
            }
        }
    }
}
