/*
 * Compile-time settings shared across the game: app identity, default names, ad network
 * identifiers, reward and timing numbers, server URLs and dialog labels. Other classes read them
 * as Define.NAME, and nothing here runs.
 */
using UnityEngine;

public class Define : MonoBehaviour
{
    //環境定義
    public const bool DEBUG_MODE = false;
    public const string BUNDLE_VERSION = "2.6";
    public const string APP_ID = "shibainu";
    public const string IOS_STORE_ID = "YOUR_IOS_STORE_ID";

    //ゲーム初期定義
    public const string DEFAULT_PLAYER_NAME = "柴犬";
    public const string APP_TITLE = "养育柴犬";
    public const string CURRENCY = "pt";

    //広告定義
    public const string UNITYADS_ID = "YOUR_UNITY_ADS_GAME_ID";
    public const string IMOBILE_PARTNER_ID = "YOUR_IMOBILE_PARTNER_ID";
    public const string IMOBILE_MEDIA_ID = "YOUR_IMOBILE_MEDIA_ID";
    public const string IMOBILE_DIALOG_SPOT_ID = "YOUR_IMOBILE_DIALOG_SPOT_ID";
    public const string MAIO_ID = "YOUR_MAIO_MEDIA_ID";

    //ゲーム数値定義
    public const int ITEM_NEW_FIND_REWARD = 100;
    public const int ITEM_NORMAL_FIND_REWARD = 30;
    public const int WALK_NORMAL_END_REWARD = 10;
    public const int WALK_INTERVAL_HOUR = 12;

    //サーバー送信定義
    public const string OS_NAME = "android";
    public const string SERVER_NOTICE_ROOT_URL = "https://notice.example/";
    /// <summary>
    /// Shared query string: every server URL below is root + path + this string, so callers add
    /// their own parameters with "&amp;".
    /// </summary>
    public const string DEFAULT_SERVER_PARAM = "?appid="+ APP_ID +"&osname=" + OS_NAME + "&version=" + BUNDLE_VERSION;
    /// <summary>
    /// This URL has no path segment, so the query follows the root directly.
    /// </summary>
    public const string SERVER_NOTICE_URL = SERVER_NOTICE_ROOT_URL + DEFAULT_SERVER_PARAM;
    public const string SERVER_ADTYPE_URL = SERVER_NOTICE_ROOT_URL + "adType_index" + DEFAULT_SERVER_PARAM;
    public const string DATA_TRANSFER_GET_URL = SERVER_NOTICE_ROOT_URL + "dataTransfer_get" + DEFAULT_SERVER_PARAM;
    public const string DATA_TRANSFER_ADD_URL = SERVER_NOTICE_ROOT_URL + "dataTransfer_add" + DEFAULT_SERVER_PARAM;

    //ボタン定義
    public const string OTHER_APPS_URL = "https://www.publisher.example/";
    /// <summary>
    /// Declared static rather than const, so this value can be changed at runtime.
    /// </summary>
    public static string POLICY_URL = "https://www.publisher.example/static/PrivacyPolicy.html";
    public const string IOS_STORE_URL = "https://itunes.apple.com/cn/app/id" + IOS_STORE_ID;
    public const string AN_STORE_URL = "https://play.google.com/store/apps/details?id=jp.co.garverel.shibainu";
    public const string SHARE_TEXT = "我们家的[p1]长这么大了。";
    /// <summary>
    /// Built from the two store URLs at compile time, one per line.
    /// </summary>
    public const string SHARE_URL_TEXT = "[iPhone] " + IOS_STORE_URL + "\n" + "[Android] " + AN_STORE_URL;
    public const string REVIEW_DIALOG_TITLE = "感谢您的陪伴！";
    public const string REVIEW_DIALOG_BODY = "如果您喜欢这个游戏并且有时间的话，希望您能给予我们评价。\n1分钟就可以完成！";
    public const string REVIEW_DIALOG_SELECT_TEXT_1 = "评价";
    public const string REVIEW_DIALOG_SELECT_TEXT_2 = "拒绝";
    public const string REVIEW_DIALOG_SELECT_TEXT_3 = "关闭";

    /// <summary>
    /// DataTransferManager.GetData passes these to DialogManager.SetLabel before showing its submit
    /// dialog.
    /// </summary>
    public const string NORMAL_DIALOG_SELECT_TEXT_1 = "OK";
    public const string NORMAL_DIALOG_SELECT_TEXT_2 = "取消";
    public const string NORMAL_DIALOG_SELECT_TEXT_3 = "关闭";

    public const string NOTICE_DIALOG_SELECT_TEXT_1 = "OK";
    public const string NOTICE_DIALOG_SELECT_TEXT_2 = "取消";

}
