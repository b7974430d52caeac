// Stand-in for Unity's runtime services (UnityEngine, UnityEngine.SceneManagement): Time, Debug, Application, scenes,
// Input (set by the host for the current frame), Screen, PlayerPrefs (a file under persistentDataPath), Resources
// (files beside the built assembly), JsonUtility (Unity's rules, handed to Newtonsoft.Json), WWW (a real HTTP GET),
// the yield instructions, Network.TestConnection and the editor attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            unscaledTime += frame;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public enum SystemLanguage
    {
        English
    }

    public static class Application
    {
        static string dataPath;

        public static string version = "1.0";
        /// <summary>
        /// The platform is fixed at Android here, while Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        /// <summary>
        /// The folder named by PERSISTENT_DATA_PATH, else PersistentData beside the program.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            // Unity's persistentDataPath is read-only; this setter changes the folder and creates
            // it.
            set
            {
                dataPath = value;
                Directory.CreateDirectory(dataPath);
            }
        }

        public static void Quit()
        {
            PlayerLoop.quitRequested = true;
        }

        /// <summary>
        /// This only logs the address, while Unity opens it in the system browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The height is a fixed, assignable field here, unlike Unity's read-only property, which
        /// reports the real screen.
        /// </summary>
        public static int height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// What the host set for the current frame; cleared when the frame ends.
    /// </summary>
    public static class Input
    {
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static HashSet<string> buttonsDown = new HashSet<string>();
        public static bool mouseDown;
        public static List<Touch> touches = new List<Touch>();

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        /// <summary>
        /// Only button 0 can report a press here; Unity also answers for buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void Clear()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            mouseDown = false;
            touches.Clear();
        }
    }

    /// <summary>
    /// Kept in memory, read from and written to prefs.json under persistentDataPath (written on Save and on quit).
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    Reload();
                }
                return values;
            }
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.json"); }
        }

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                : new Dictionary<string, object>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is long ? (int)(long)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = (long)value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This stub calls the parameterless constructor, which the new() constraint requires.
        /// Unity's CreateInstance has no such constraint and also runs Awake and OnEnable on the
        /// new instance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    /// <summary>
    /// Load&lt;TextAsset&gt;("a/b") reads Resources/a/b.* beside the built assembly.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Every type but TextAsset gives null here, while Unity loads other asset types as
            // well.
            if (file == null || typeof(T) != typeof(TextAsset))
            {
                return null;
            }
            return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }

        /// <summary>
        /// The body is empty, so nothing is released, unlike Unity, which unloads the asset from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }

    /// <summary>
    /// Unity's JsonUtility rules: public and [SerializeField] fields only, base class fields first, no properties
    /// or delegates, nested classes only when [Serializable], enums as numbers, compact text; FromJson creates
    /// objects without calling constructors that take arguments.
    /// </summary>
    public static class JsonUtility
    {
        class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    members.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && IsSerializableType(f.FieldType)));
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (objectType.GetConstructor(Type.EmptyTypes) == null)
                {
                    contract.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                }
                return contract;
            }

            static bool IsSerializableType(Type type)
            {
                if (type.IsArray)
                {
                    return IsSerializableType(type.GetElementType());
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return IsSerializableType(type.GetGenericArguments()[0]);
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || (!typeof(Delegate).IsAssignableFrom(type) && type.IsSerializable);
            }
        }

        static JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            Formatting = Formatting.None,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// A real HTTP GET; error is null when a response came back.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task<HttpResponseMessage> request;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public override bool keepWaiting
        {
            // Each check here blocks for up to the client timeout until the request finishes.
            // Unity's keepWaiting returns at once while the download is still running.
            get { return !((IAsyncResult)request).AsyncWaitHandle.WaitOne(client.Timeout); }
        }

        public string error
        {
            get
            {
                if (!request.IsCompleted)
                {
                    request.Wait();
                }
                // A response with an HTTP error status such as 404 still gives null here, as only
                // a failed or cancelled task yields a message. Unity's WWW reports such status
                // errors in error. This getter also blocks until the request ends.
                return request.Status == TaskStatus.RanToCompletion ? null : request.Exception.GetBaseException().Message;
            }
        }
    }

    public enum ConnectionTesterStatus
    {
        Error = -2,
        Undetermined = -1,
        PublicIPIsConnectable = 0,
        PublicIPPortBlocked = 1,
        PublicIPNoServerStarted = 2,
        LimitedNATPunchthroughPortRestricted = 3,
        LimitedNATPunchthroughSymmetricNAT = 4,
        NATpunchthroughFullCone = 5,
        NATpunchthroughAddressRestrictedCone = 6
    }

    /// <summary>
    /// Answers a status from a TCP connection to the address named by CONNECTION_TEST_URL (the game's connection check
    /// uses the same setting); there is no NAT test here.
    /// </summary>
    public static class Network
    {
        public static ConnectionTesterStatus TestConnection()
        {
            Uri address = new Uri(Environment.GetEnvironmentVariable("CONNECTION_TEST_URL") ?? "http://127.0.0.1/");
            try
            {
                using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient())
                {
                    return client.ConnectAsync(address.Host, address.Port).Wait(2000) ? ConnectionTesterStatus.PublicIPIsConnectable : ConnectionTesterStatus.Error;
                }
            }
            catch (Exception)
            {
                return ConnectionTesterStatus.Error;
            }
        }

        public static ConnectionTesterStatus TestConnectionNAT()
        {
            // This always answers Error, while Unity runs a real NAT punchthrough test.
            return ConnectionTesterStatus.Error;
        }
    }

    public class GUIStyle
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene activeScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// The scene loads when the current frame ends.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.RequestScene(sceneName);
        }

        internal static void RaiseSceneLoaded()
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(activeScene, LoadSceneMode.Single);
            }
        }
    }
}
