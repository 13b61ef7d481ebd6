/*
 * Base for the tests. Its static constructor runs once per process: it sets PLAYERPREFS_FILE to a
 * temp file named by the process id and deletes that file at exit, sets the invariant culture, and
 * calls Game.Register. Each test's constructor clears the prefs and marks the init tutorial as
 * seen. Helpers take the last match, which is the newest by creation order, and tests run one at a
 * time since Loop's state is static.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes as the game joins them, with settings of its own.</summary>
public abstract class GameTest
{
    static GameTest()
    {
        string path = Path.Combine(Path.GetTempPath(), $"playerprefs-{Environment.ProcessId}.txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", path);
        AppDomain.CurrentDomain.ProcessExit += (sender, args) => File.Delete(path);
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Game.Register();
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("TUTORIAL_FLAG_SAVE_KEY_init", 1);
    }

    protected static void StartDefault()
    {
        Loop.Load("default");
        Game.Run(1f);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// Last throws when no text has this name, which fails the test.
    /// </summary>
    protected static string Text(string name) => Object.FindObjectsOfType<Text>().Last(text => text.name == name).text;

    protected static string Screen() => string.Join("\n", Object.FindObjectsOfType<Text>().Select(text => text.text));

    /// <summary>Taps the newest button labelled so, then runs the game on.</summary>
    protected static void Tap(string label, float seconds = 1f)
    {
        Object.FindObjectsOfType<Button>().Last(button => button.gameObject.GetComponentInChildren<Text>()?.text == label).Click();
        Game.Run(seconds);
    }
}
