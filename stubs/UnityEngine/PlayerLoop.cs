// Stand-in for Unity's player loop (UnityEngine): the one static world of objects, their lifecycle calls, coroutines,
// Invoke, Instantiate, Destroy and scene loading, run in fixed frames. The host registers its scene builders here and
// calls Frame, Pause and Quit; nothing of the game lives here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Every frame advances time by exactly this step, unlike Unity, where deltaTime is
        /// measured from the real frame duration.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        public static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        public static bool quitRequested;

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static bool loading;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        /// <summary>
        /// Empties the world: no objects, no scene, time at zero, prefs read again from the data folder.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in AllObjects().ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            quitRequested = false;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Reload();
            SceneManager.activeScene = new Scene();
        }

        /// <summary>
        /// Makes an object a prefab: an asset outside the scene, never woken, that Instantiate copies.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            go.asset = true;
            return go;
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject go in Subtree(root))
                {
                    yield return go;
                }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject descendant in Subtree(child.gameObject))
                {
                    yield return descendant;
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Calls a message method (public or not) by name, as Unity's messages and SendMessage do; an exception
        /// is logged and the frame goes on.
        /// </summary>
        public static bool Call(object target, string methodName, object arg = null)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + methodName;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == methodName && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { arg });
                // Any message that returns an IEnumerator is run as a coroutine here; Unity
                // accepts this only for some messages, such as Start, and reports an error for
                // Awake or Update.
                if (result is IEnumerator && target is MonoBehaviour)
                {
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                }
            }
            catch (Exception e)
            {
                Exception error = e.InnerException ?? e;
                Debug.LogError(error.GetType().Name + ": " + error.Message + "\n" + error.StackTrace);
            }
            return true;
        }

        internal static void Awaken(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (loading || behaviour == null || behaviour.awoken || behaviour.destroyed)
            {
                return;
            }
            behaviour.awoken = true;
            Call(behaviour, "Awake");
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
            {
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null || !go.activeInHierarchy)
                {
                    continue;
                }
                if (!behaviour.awoken)
                {
                    Awaken(behaviour);
                }
                else if (behaviour.enabled)
                {
                    Call(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                coroutines.RemoveAll(c => c.owner == behaviour);
                if (behaviour.awoken && behaviour.enabled)
                {
                    Call(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>
        /// Sends a message to every active behaviour, as Unity does with OnApplicationPause and OnApplicationQuit.
        /// </summary>
        static void Broadcast(string methodName, object arg = null)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Call(behaviour, methodName, arg);
            }
        }

        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Runs one frame: Start, Update, due invokes, coroutines, then destruction and a requested scene load.
        /// </summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.owner.destroyed)
                {
                    invokes.Remove(invocation);
                }
                else if (invocation.due <= Time.time + 1e-4f)
                {
                    if (invocation.repeat > 0)
                    {
                        invocation.due += invocation.repeat;
                    }
                    else
                    {
                        invokes.Remove(invocation);
                    }
                    Call(invocation.owner, invocation.method);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && coroutine.Ready())
                {
                    coroutine.Step();
                }
            }
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= Time.time + 1e-4f)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            Input.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        internal static void RequestScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        /// <summary>
        /// Destroys every object but the DontDestroyOnLoad roots, builds the scene with its registered builder,
        /// then wakes the new objects and raises sceneLoaded.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Action builder;
            if (!sceneBuilders.TryGetValue(sceneName, out builder))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.dontDestroyOnLoad)
                {
                    DestroyNow(root);
                }
            }
            SceneManager.activeScene = new Scene { name = sceneName };
            List<GameObject> kept = roots.ToList();
            loading = true;
            builder();
            loading = false;
            foreach (GameObject root in roots.ToArray())
            {
                if (!kept.Contains(root))
                {
                    Activate(root);
                }
            }
            SceneManager.RaiseSceneLoaded();
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
            {
                destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                // Unity refuses to destroy a Transform and logs an error; this stub has no such
                // check and would remove it from the component list.
                Component component = (Component)obj;
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.awoken)
                {
                    if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        Call(behaviour, "OnDisable");
                    }
                    Call(behaviour, "OnDestroy");
                }
                coroutines.RemoveAll(c => c.owner == component);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }
            foreach (GameObject member in Subtree(go).ToList())
            {
                foreach (MonoBehaviour behaviour in member.components.OfType<MonoBehaviour>())
                {
                    if (behaviour.awoken)
                    {
                        Call(behaviour, "OnDestroy");
                    }
                    coroutines.RemoveAll(c => c.owner == behaviour);
                    behaviour.destroyed = true;
                }
                member.destroyed = true;
            }
            Transform parent = go.transform.parent;
            if (parent != null)
            {
                parent.children.Remove(go.transform);
            }
            roots.Remove(go);
        }

        /// <summary>
        /// Instantiate: copies the hierarchy and every component's fields; references into the original point at
        /// their copies, delegates bound to an original component are bound to its copy.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyObjects(source, map);
            copy.name = source.name + "(Clone)";
            foreach (GameObject member in Subtree(source))
            {
                for (int i = 0; i < member.components.Count; i++)
                {
                    CopyFields(member.components[i], (Component)map[member.components[i]], map);
                }
            }
            Transform t = copy.transform;
            t.m_Parent = parent;
            if (parent != null)
            {
                parent.children.Add(t);
            }
            else
            {
                roots.Add(copy);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyObjects(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.activeSelf);
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            foreach (Component component in source.components)
            {
                Component copied = (Component)Activator.CreateInstance(component.GetType());
                copied.gameObject = copy;
                copy.components.Add(copied);
                map[component] = copied;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyObjects(child.gameObject, map).transform;
                childCopy.m_Parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity's Instantiate copies only serialized fields, that is, public ones and
                    // those marked SerializeField; here every field not marked NonSerialized is
                    // copied, private ones included.
                    if (!field.IsNotSerialized)
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            Delegate action = value as Delegate;
            if (action != null)
            {
                // Unity carries no plain delegates, and no listeners added at runtime with
                // AddListener, into an instance; here each delegate entry bound to an original
                // component is rebound to its copy, and other entries are kept.
                return Delegate.Combine(action.GetInvocationList().Select(d =>
                    d.Target != null && map.ContainsKey(d.Target) ? Delegate.CreateDelegate(d.GetType(), map[d.Target], d.Method) : d).ToArray());
            }
            Array array = value as Array;
            if (array != null)
            {
                Array arrayCopy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return arrayCopy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    listCopy.Add(CopyValue(item, map));
                }
                return listCopy;
            }
            if (value.GetType().IsSerializable || (value.GetType().Namespace ?? "").StartsWith("UnityEngine"))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
                // Recording the copy in map keeps shared and circular references shared; Unity
                // serializes such plain classes by value, so two fields holding one object end up
                // with separate copies.
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            // A non-serializable object ends up shared between the original and the copy here;
            // Unity does not serialize such a field, so the copy keeps its own default value.
            return value;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool finished;
        object waitFor;
        float resumeAt;
        int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (steppedFrame == Time.frameCount)
            {
                return false;
            }
            if (waitFor is WaitForSeconds)
            {
                return Time.time + 1e-4f >= resumeAt;
            }
            if (waitFor is WaitForSecondsRealtime)
            {
                return Time.unscaledTime + 1e-4f >= resumeAt;
            }
            if (waitFor is Coroutine)
            {
                return ((Coroutine)waitFor).finished;
            }
            if (waitFor is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)waitFor).keepWaiting;
            }
            return true;
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            bool moved;
            try
            {
                moved = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                moved = false;
            }
            if (!moved)
            {
                finished = true;
                PlayerLoop.coroutines.Remove(this);
                return;
            }
            waitFor = routine.Current;
            if (waitFor is IEnumerator)
            {
                waitFor = PlayerLoop.StartCoroutine(owner, (IEnumerator)waitFor);
            }
            if (waitFor is WaitForSeconds)
            {
                resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
            }
            else if (waitFor is WaitForSecondsRealtime)
            {
                resumeAt = Time.unscaledTime + ((WaitForSecondsRealtime)waitFor).seconds;
            }
        }
    }
}
