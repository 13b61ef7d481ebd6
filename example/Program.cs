// The engine's part of the game, in Unity's place: registers the scenes and prefabs that Unity would
// load from asset files (art and sounds as blank placeholders), runs the frames, prints the screen
// as text and takes taps. Type a button's number to tap it, `type TEXT` to type into the input
// field, `restart` to open the app again, `quit` to end.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using uTools;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Reads one command per line from standard input; after each one, unknown lines included, Run
    /// lets 8 seconds of game time pass and reprints, returning the buttons that the next number
    /// refers to. Input ending or "quit" stops the loop, and PlayerPrefs.Save then writes the
    /// settings file.
    /// </summary>
    public static void Main()
    {
        // Registration comes before the first Load, which asks for the scene "first" by the name
        // registered there.
        Register();
        Loop.Load("first");
        var buttons = Run(8f);
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            if (line == "restart")
            {
                Loop.Load("first");
            }
            else if (line.StartsWith("type "))
            {
                // Only the first InputField found is set; with none on screen the line does
                // nothing beyond advancing time.
                var field = Object.FindObjectOfType<InputField>();
                // Substring(5) drops "type ", so "type AB12" sets AB12.
                if (field) field.text = line.Substring(5);
            }
            else if (int.TryParse(line, out int number) && number >= 1 && number <= buttons.Count)
            {
                // Numbers count from 1 as printed; zero, out-of-range or non-numeric lines tap
                // nothing.
                buttons[number - 1].Click();
            }
            buttons = Run(8f);
        }
        PlayerPrefs.Save();
    }

    /// <summary>Runs the game on for some seconds of game time and until no request is pending, then prints the screen.</summary>
    public static List<Button> Run(float seconds)
    {
        // Steps in 0.1-second frames: Run(8f) gives at least 80 steps, 8 s of game time, and keeps
        // stepping past that while Loop.Busy holds.
        for (int i = 0; i < seconds * 10 || Loop.Busy; i++)
        {
            while (Loop.Busy) Thread.Sleep(10);
            // Before each step the thread sleeps in 10 ms slices while Loop.Busy holds, so wall
            // time, not game time, passes while waiting.
            Loop.Step(0.1f);
        }
        return Print();
    }

    /// <summary>
    /// Walks every component once, in the order FindObjectsOfType gives them, numbering
    /// interactable buttons from 1 in that order and printing other texts and input fields; the
    /// returned list is what Main's numbers index.
    /// </summary>
    static List<Button> Print()
    {
        var buttons = new List<Button>();
        // Holds each button's label so that, if it is met later in the walk, it is not printed
        // again as plain text.
        var labels = new HashSet<Text>();
        Console.WriteLine("---- " + Application.loadedLevelName + " ----");
        foreach (var component in Object.FindObjectsOfType<Component>())
        {
            // A button that is not interactable gets no number and no line; its label, not added
            // to labels, prints as plain text.
            if (component is Button button && button.interactable)
            {
                buttons.Add(button);
                var label = button.gameObject.GetComponentInChildren<Text>();
                if (label) labels.Add(label);
                // A button without a Text child prints its object name.
                Console.WriteLine($"[{buttons.Count}] " + (label ? Plain(label.text) : button.name));
            }
            else if (component is Text text && !labels.Contains(text) && text.text != string.Empty)
            {
                // Empty texts are skipped by the condition above, so a label built with "" shows
                // only once something sets it; red text is marked because colour cannot print.
                Console.WriteLine($"{text.name}: {Plain(text.text)}" + (text.color == Color.red ? " (red)" : ""));
            }
            else if (component is InputField field)
            {
                Console.WriteLine($"{field.name} (type TEXT): {field.text}");
            }
        }
        return buttons;
    }

    /// <summary>
    /// Removes everything from &lt; to the next &gt; and joins lines with " / ", so
    /// "&lt;b&gt;Hi&lt;/b&gt;\nthere" becomes "Hi / there".
    /// </summary>
    static string Plain(string text) => Regex.Replace(text, "<[^>]*>", "").Replace("\n", " / ");

    /// <summary>
    /// Scenes are registered as builders by name and assets under resource paths; the sounds are
    /// keyed "Sound/" + name, the path AudioManager.PlaySe loads from.
    /// </summary>
    public static void Register()
    {
        Loop.Register("first", () => new GameObject("FirstSceneManager").AddComponent<FirstSceneManager>());
        Loop.Register("push", () => { });
        Loop.Register("default", BuildDefaultScene);
        Loop.Resource("Prefab/DefaultDialog", Loop.Prefab("DefaultDialog", BuildDefaultDialog));
        Loop.Resource("Sprite/icon/shop", new Sprite());
        foreach (var se in new[] { "jump12", "buy", "count", "finish", "point" })
        {
            Loop.Resource("Sound/" + se, new AudioClip(se));
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // With false the child keeps its local transform as is under the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        var label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The label child is named "Text", and Print finds it through
    /// GetComponentInChildren&lt;Text&gt; to show the button by its label.
    /// </summary>
    static Button AddButton(GameObject parent, string name, string label, Action onClick)
    {
        var go = Child(parent, name);
        var button = go.AddComponent<Button>();
        Label(go, "Text", label);
        button.onClick.AddListener(onClick);
        return button;
    }

    static void BuildDefaultScene()
    {
        var canvas = new GameObject("Canvas");
        var audioManager = new GameObject("AudioManager").AddComponent<AudioManager>();
        audioManager.bgmSource = Child(audioManager.gameObject, "BGM").AddComponent<AudioSource>();
        audioManager.bgmSource.clip = new AudioClip("bgm");
        audioManager.bgmSource.playOnAwake = true;
        audioManager.seSource = Child(audioManager.gameObject, "SE").AddComponent<AudioSource>();
        new GameObject("AppManager").AddComponent<AppManager>();
        new GameObject("AdManager").AddComponent<AdManager>();
        new GameObject("TrickManager").AddComponent<TrickManager>();
        new GameObject("DebugManager").AddComponent<DebugManager>();
        new GameObject("WalkManager").AddComponent<WalkManager>();
        new GameObject("BgmManager").AddComponent<BgmManager>();
        new GameObject("ItemManager").AddComponent<ItemManager>();
        new GameObject("ButtonManager").AddComponent<ButtonManager>();

        var dog = new GameObject("Player");
        dog.transform.position = new Vector3(0f, -1.5f, 0f);
        var player = dog.AddComponent<Player>();
        dog.AddComponent<Animator>();
        // mouse_pos is the point Player moves onto the food; Player finds it by this name, so the
        // walk depends on it.
        Child(dog, "mouse_pos").transform.localPosition = new Vector3(-1.2f, 0.4f, 0f);
        // A Button on the dog routes a click to OnPlayerClick; having no Text child, it prints by
        // the name Player.
        dog.AddComponent<Button>().onClick.AddListener(player.OnPlayerClick);

        var foodManager = new GameObject("FoodManager").AddComponent<FoodManager>();
        foodManager.foodText = Label(canvas, "HungerText");
        foodManager.foodPrefab = Loop.Prefab("Food", () =>
        {
            var food = new GameObject("Food");
            food.AddComponent<Food>();
            return food;
        });
        var stressManager = new GameObject("StressManager").AddComponent<StressManager>();
        stressManager.stressText = Label(canvas, "StressText");
        var growManager = new GameObject("GrowManager").AddComponent<GrowManager>();
        growManager.player = dog;
        growManager.sizeText = Label(canvas, "SizeText");

        var configManager = new GameObject("ConfigManager").AddComponent<ConfigManager>();
        var dataTransferManager = new GameObject("DataTransferManager").AddComponent<DataTransferManager>();
        dataTransferManager.parentCanvas = canvas;
        dataTransferManager.codeInputPanelPrefab = Loop.Prefab("CodeInputPanel", BuildCodeInputPanel);

        var shopManager = new GameObject("ShopManager").AddComponent<ShopManager>();
        // The shop's special rows and the panel's rows are made by the same builder.
        shopManager.itemMenuSpButtonPrefab = Loop.Prefab("ItemMenuSpButton", BuildMenuItem);
        shopManager.videoRewardResultDialogPrefab = Loop.Prefab("VideoRewardResultDialog", BuildVideoRewardResultDialog);
        var panel = Child(canvas, "ShopMenuPanel").AddComponent<ScrollMenuPanel>();
        panel.titleText = Label(panel.gameObject, "Title");
        panel.subText = Label(panel.gameObject, "Point");
        panel.headerIconImage = Child(panel.gameObject, "HeaderIcon").AddComponent<Image>();
        panel.contentObj = Child(panel.gameObject, "Content");
        panel.menuItemPrefab = Loop.Prefab("MenuItem", BuildMenuItem);
        AddButton(panel.gameObject, "CloseButton", "关闭", panel.OnCloseButtonClick);
        // The panel starts hidden; ScrollMenuPanel.Show activates it and its close button hides it
        // again.
        panel.gameObject.SetActive(false);
        shopManager.shopMenuPanel = panel;

        AddButton(canvas, "FoodButton", "食物", foodManager.PostFood);
        AddButton(canvas, "ShopButton", "商店", shopManager.ShowMenuPanel);
        // The lambda passes SOUND, so one tap toggles the sound setting.
        AddButton(canvas, "SoundButton", "声音", () => configManager.ToggleConfigFlag(ConfigManager.TYPE.SOUND));
        AddButton(canvas, "SaveDataButton", "保存数据", dataTransferManager.AddData);
        AddButton(canvas, "RestoreDataButton", "恢复数据", dataTransferManager.StartGetData);
    }

    /// <summary>
    /// Builds the DefaultDialog prefab registered under Prefab/DefaultDialog: title and body texts,
    /// a Buttons parent, a button prefab whose label child is Text, and a 0.3 s scale tween.
    /// </summary>
    static GameObject BuildDefaultDialog()
    {
        var dialog = new GameObject("DefaultDialog").AddComponent<DefaultDialog>();
        dialog.titleText = Label(dialog.gameObject, "Title");
        dialog.bodyText = Label(dialog.gameObject, "Body");
        dialog.buttonParentObj = Child(dialog.gameObject, "Buttons");
        dialog.buttonPrefab = Loop.Prefab("Button", () =>
        {
            var button = new GameObject("Button");
            button.AddComponent<Button>();
            Label(button, "Text");
            return button;
        });
        dialog.utScale = dialog.gameObject.AddComponent<uTweenScale>();
        dialog.utScale.duration = 0.3f;
        return dialog.gameObject;
    }

    /// <summary>
    /// One list row, whose own Button calls OnMainButtonClick to report the row's id.
    /// </summary>
    static GameObject BuildMenuItem()
    {
        var item = new GameObject("MenuItem").AddComponent<ScrollItemContainer>();
        item.button = item.gameObject.AddComponent<Button>();
        item.button.onClick.AddListener(item.OnMainButtonClick);
        item.mainText = Label(item.gameObject, "MainText");
        item.subText = Label(item.gameObject, "SubText");
        item.rarityText = Label(item.gameObject, "RarityText");
        item.newImageObj = Child(item.gameObject, "NewImage");
        return item.gameObject;
    }

    static GameObject BuildCodeInputPanel()
    {
        var panel = new GameObject("CodeInputPanel").AddComponent<DataTransferCodeInputPanel>();
        panel.inputField = Child(panel.gameObject, "CodeInputField").AddComponent<InputField>();
        // Every change of the field's value calls OnTextChange.
        panel.inputField.onValueChanged.AddListener(text => panel.OnTextChange());
        // Both buttons call one handler, with "ok" or "cancel".
        AddButton(panel.gameObject, "OkButton", "OK", () => panel.OnButtonClick("ok"));
        AddButton(panel.gameObject, "CancelButton", "取消", () => panel.OnButtonClick("cancel"));
        return panel.gameObject;
    }

    static GameObject BuildVideoRewardResultDialog()
    {
        var dialog = new GameObject("VideoRewardResultDialog").AddComponent<VideoRewardResultDialog>();
        // The title text is fixed here; the result text starts empty.
        dialog.titleText = Label(dialog.gameObject, "Title", "获得点数！");
        dialog.resultText = Label(dialog.gameObject, "ResultText");
        dialog.bgEffect = Child(dialog.gameObject, "BgEffect");
        dialog.baseUtScale = dialog.gameObject.AddComponent<uTweenScale>();
        dialog.baseUtScale.duration = 0.3f;
        // The result text gets its own scale and alpha tweens, apart from the 0.3 s scale tween on
        // the whole dialog.
        dialog.textUtScale = dialog.resultText.gameObject.AddComponent<uTweenScale>();
        dialog.textUtAlpha = dialog.resultText.gameObject.AddComponent<uTweenAlpha>();
        var closeButton = AddButton(dialog.gameObject, "CloseButton", "关闭", dialog.OnButtonClick);
        // The dialog keeps the close button's object rather than the Button, and tweens its scale.
        dialog.closeButton = closeButton.gameObject;
        dialog.closeButtonUtScale = dialog.closeButton.AddComponent<uTweenScale>();
        return dialog.gameObject;
    }
}
