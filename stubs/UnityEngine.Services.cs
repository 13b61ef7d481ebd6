// Stand-in of the Unity engine's services (UnityEngine): the application and its scenes, saved
// settings (PlayerPrefs, in a plain text file named by the PLAYERPREFS_FILE environment variable),
// resources, web requests (WWW; the WWW_CONNECT_TO environment variable, ip:port, takes every
// connection there, while the URL's host still names the server for TLS), and sound and animation,
// which have no device or renderer here and print one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        /// <summary>
        /// Only Japanese or English here, any other UI language reading as English, unlike Unity,
        /// which reports many languages.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        public static string loadedLevelName => Loop.sceneName;

        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadLevel(string name) => Loop.nextScene = name;
    }

    public static class PlayerPrefs
    {
        class Data
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        static Data data = File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path)) : new Data();

        public static int GetInt(string key, int defaultValue = 0) => data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => data.ints[key] = value;
        public static string GetString(string key, string defaultValue = "") => data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => data.strings[key] = value;
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(data));

        public static void DeleteAll()
        {
            data = new Data();
            Save();
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Loop.resources.TryGetValue(path, out var obj) ? obj : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class WWW
    {
        readonly Task<(string text, string error)> request;

        public WWW(string url) { request = Task.Run(() => Get(url)); }

        static async Task<(string, string)> Get(string url)
        {
            try
            {
                using var client = new HttpClient(new SocketsHttpHandler { UseProxy = false, ConnectCallback = Connect }) { Timeout = TimeSpan.FromSeconds(10) };
                using var response = await client.GetAsync(url);
                string body = await response.Content.ReadAsStringAsync();
                return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (string.Empty, e.Message);
            }
        }

        static async ValueTask<Stream> Connect(SocketsHttpConnectionContext context, CancellationToken token)
        {
            string connectTo = Environment.GetEnvironmentVariable("WWW_CONNECT_TO");
            EndPoint endPoint = connectTo == null ? context.DnsEndPoint : IPEndPoint.Parse(connectTo);
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            await socket.ConnectAsync(endPoint, token);
            return new NetworkStream(socket, true);
        }

        public bool isDone => request.IsCompleted;
        public string text => request.Result.text;
        public string error => request.Result.error;
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            // isPlaying stays true until Stop, as nothing really plays; in Unity it turns false
            // when a clip that does not loop ends.
            isPlaying = true;
            Debug.Log("♪ " + clip?.name);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volume = 1f) => Debug.Log($"♪ {clip?.name} (volume {volume}, pitch {pitch})");
    }

    public class Animator : Component
    {
        /// <summary>
        /// Only prints the trigger name and changes no animation state, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => Debug.Log("animation: " + name);
    }
}
