// The host's side of the engine stand-in: what Unity's player does around the scripts. The host
// (the example program or a test) registers scenes, builds prefabs, runs frames one at a time and
// injects touches and keys; this class holds the engine's world (every GameObject and component),
// runs the player loop (Awake/OnEnable, Start, Update, coroutines, LateUpdate, OnGUI, end-of-frame
// coroutines, deferred Destroy), loads scenes and delivers messages by name, as Unity does.
// Declared partial so the services stand-ins can add their own hooks in Host.Services.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static partial class Host
    {
        internal enum Phase
        {
            Idle,
            Updating,
            EndOfFrame
        }

        private sealed class Scene
        {
            public string Name;
            public Action Build;
        }

        /// <summary>A method a message can call, with what it takes.</summary>
        private sealed class MessageMethod
        {
            public MethodInfo Method;
            public int ParameterCount;
            public Type ParameterType;
        }

        /// <summary>Every GameObject that is not destroyed (live ones and prefab assets), in creation order.</summary>
        internal static readonly List<GameObject> AllObjects = new List<GameObject>();

        /// <summary>Every component of those objects, in creation order.</summary>
        internal static readonly List<Component> AllComponents = new List<Component>();

        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        internal static Phase CurrentPhase = Phase.Idle;

        internal static int ScreenWidth = 1024;
        internal static int ScreenHeight = 768;

        internal static int LoadedLevel;
        internal static string LoadedLevelName = "";

        private static readonly List<Scene> Scenes = new List<Scene>();
        private static int _pendingLevel = -1;

        private static readonly List<Object> PendingDestroy = new List<Object>();
        private static int _deferDepth;
        private static readonly List<GameObject> PendingRefresh = new List<GameObject>();

        private static readonly Dictionary<Type, Dictionary<string, MessageMethod[]>> MessageCache = new Dictionary<Type, Dictionary<string, MessageMethod[]>>();

        private static string _persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        private static RuntimePlatform _platform = RuntimePlatform.Android;
        private static SystemLanguage _systemLanguage = SystemLanguage.English;
        private static bool _logToConsole = true;
        private static readonly List<string> UrlsOpened = new List<string>();

        #region Settings (kept by Reset)

        /// <summary>The folder Application.persistentDataPath names; created when the code asks for it.</summary>
        public static string PersistentDataPath
        {
            get { return _persistentDataPath; }
            set { _persistentDataPath = value; }
        }

        /// <summary>Application.platform; Android unless set.</summary>
        public static RuntimePlatform Platform
        {
            get { return _platform; }
            set { _platform = value; }
        }

        /// <summary>Application.systemLanguage; English unless set.</summary>
        public static SystemLanguage SystemLanguage
        {
            get { return _systemLanguage; }
            set { _systemLanguage = value; }
        }

        /// <summary>Debug.isDebugBuild; false unless set.</summary>
        public static bool IsDebugBuild { get; set; }

        /// <summary>Whether Debug lines are printed to the console (they always raise Logged).</summary>
        public static bool LogToConsole
        {
            get { return _logToConsole; }
            set { _logToConsole = value; }
        }

        /// <summary>
        /// False (Unity's way): an exception thrown by a message or coroutine is logged as an error
        /// and the frame goes on. True: it is thrown out of the Host call.
        /// </summary>
        public static bool RethrowExceptions { get; set; }

        /// <summary>Sets Screen.width and Screen.height (1024x768 unless set).</summary>
        public static void SetScreen(int width, int height)
        {
            ScreenWidth = width;
            ScreenHeight = height;
        }

        #endregion

        #region What the code did

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every URL passed to Application.OpenURL, in order.</summary>
        public static List<string> OpenedUrls
        {
            get { return UrlsOpened; }
        }

        /// <summary>Raised with each line Debug.Log/LogWarning/LogError writes.</summary>
        public static event Action<string> Logged;

        #endregion

        #region World building

        /// <summary>
        /// A new prefab root: an asset that, with every object parented under it, is never live
        /// (no messages, not found, not destroyed by scene loads). Instantiate makes live copies.
        /// Parent a child under it before adding its components.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.IsPrefabRoot = true;
            return prefab;
        }

        /// <summary>Adds a scene to the build; its index is the registration order. build creates its objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            Scene scene = new Scene();
            scene.Name = name;
            scene.Build = build;
            Scenes.Add(scene);
        }

        /// <summary>
        /// Runs build as a scene load does: objects made live during it get Awake and OnEnable only
        /// when it returns, after their fields are set.
        /// </summary>
        public static void Build(Action build)
        {
            BeginDefer();
            try
            {
                build();
            }
            finally
            {
                EndDefer();
            }
        }

        #endregion

        #region Frames

        /// <summary>
        /// Runs one frame: a pending level load, time, input, Start, Update, coroutines, LateUpdate,
        /// OnGUI, end-of-frame coroutines, then the destroys asked for during the frame.
        /// </summary>
        public static void Frame(float deltaTime = 1f / 30f)
        {
            try
            {
                Time.FrameCountValue++;
                if (_pendingLevel >= 0)
                {
                    LoadPendingLevel();
                }
                Time.Advance(deltaTime);
                Input.BeginFrame();
                ServicesFrameStart();

                CurrentPhase = Phase.Updating;
                Component[] components = AllComponents.ToArray();
                foreach (Component component in components)
                {
                    if (component.Running && !component.Started)
                    {
                        component.Started = true;
                        Send(component, "Start", false, null);
                    }
                }
                foreach (Component component in components)
                {
                    if (component.Running && component.Started)
                    {
                        Send(component, "Update", false, null);
                    }
                }
                foreach (Coroutine coroutine in Coroutines.ToArray())
                {
                    if (coroutine.IsReadyAfterUpdate())
                    {
                        coroutine.Step();
                    }
                }
                SendToRunning("LateUpdate", false, null, true);
                ServicesBeforeGUI();
                SendToRunning("OnGUI", false, null, true);
                ServicesAfterGUI();

                CurrentPhase = Phase.EndOfFrame;
                foreach (Coroutine coroutine in Coroutines.ToArray())
                {
                    if (coroutine.IsReadyAtEndOfFrame())
                    {
                        coroutine.Step();
                    }
                }
                Coroutines.RemoveAll(c => c.Done);
                ProcessDestroys();
            }
            finally
            {
                CurrentPhase = Phase.Idle;
            }
        }

        public static void Frames(int count, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        #endregion

        #region Input

        /// <summary>A tap at the screen point: Began in the next frame, Ended in the one after.</summary>
        public static void Tap(float x, float y)
        {
            Input.Enqueue(new Vector2(x, y), TouchPhase.Began);
            Input.Enqueue(new Vector2(x, y), TouchPhase.Ended);
        }

        /// <summary>A key press: Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.PressNextFrame(key);
        }

        #endregion

        #region Reset

        /// <summary>
        /// For tests: destroys every object, live (with OnDisable/OnDestroy) and prefab, forgets the
        /// scenes and pending loads, stops coroutines and resets time, input, the random seed,
        /// QuitRequested and OpenedUrls. Settings (data path, platform, language, screen...) stay.
        /// </summary>
        public static void Reset()
        {
            _pendingLevel = -1;
            _deferDepth = 0;
            PendingRefresh.Clear();
            PendingDestroy.Clear();
            CurrentPhase = Phase.Idle;
            foreach (GameObject go in AllObjects.ToArray())
            {
                if (!go.IsDestroyed && (object)go.transform.ParentTransform == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (Coroutine coroutine in Coroutines)
            {
                coroutine.Stop();
            }
            Coroutines.Clear();
            PendingDestroy.Clear();
            AllObjects.Clear();
            AllComponents.Clear();
            Scenes.Clear();
            LoadedLevel = 0;
            LoadedLevelName = "";
            Time.Reset();
            Input.Reset();
            Random.Reseed();
            QuitRequested = false;
            OpenedUrls.Clear();
            ServicesReset();
        }

        #endregion

        #region Hooks for the services stand-ins (implemented in Host.Services.cs if needed)

        /// <summary>At the start of each frame, after time and input advanced.</summary>
        static partial void ServicesFrameStart();

        /// <summary>Just before the OnGUI messages of a frame.</summary>
        static partial void ServicesBeforeGUI();

        /// <summary>Just after the OnGUI messages of a frame.</summary>
        static partial void ServicesAfterGUI();

        /// <summary>At the end of Reset.</summary>
        static partial void ServicesReset();

        #endregion

        #region Engine internals: log

        internal static void WriteLog(string line)
        {
            if (LogToConsole)
            {
                Console.WriteLine(line);
            }
            Action<string> logged = Logged;
            if (logged != null)
            {
                logged(line);
            }
        }

        /// <summary>An exception out of game code: logged as an error (or rethrown, see RethrowExceptions).</summary>
        internal static void ReportException(Exception e)
        {
            if (RethrowExceptions)
            {
                ExceptionDispatchInfo.Capture(e).Throw();
            }
            WriteLog("Error: " + e);
        }

        #endregion

        #region Engine internals: scenes

        internal static void RequestLevel(int index, string name)
        {
            if (index < 0 || index >= Scenes.Count)
            {
                Debug.LogError("Level '" + name + "' (" + index + ") couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            _pendingLevel = index;
        }

        internal static void RequestLevel(string name)
        {
            int index = Scenes.FindIndex(s => s.Name == name);
            RequestLevel(index, name);
        }

        /// <summary>
        /// Replaces the scene: destroys every live object not kept by DontDestroyOnLoad, builds the
        /// new scene (its objects wake when the build ends), then sends OnLevelWasLoaded.
        /// </summary>
        private static void LoadPendingLevel()
        {
            int index = _pendingLevel;
            _pendingLevel = -1;
            foreach (GameObject go in AllObjects.ToArray())
            {
                if (!go.IsDestroyed && go.IsLive && (object)go.transform.ParentTransform == null && !go.KeptOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Compact();
            Scene scene = Scenes[index];
            LoadedLevel = index;
            LoadedLevelName = scene.Name;
            if (scene.Build != null)
            {
                try
                {
                    Build(scene.Build);
                }
                catch (Exception e)
                {
                    ReportException(e);
                }
            }
            SendToRunning("OnLevelWasLoaded", true, index, false);
        }

        #endregion

        #region Engine internals: awakening, enabling, destroying

        internal static void BeginDefer()
        {
            _deferDepth++;
        }

        internal static void EndDefer()
        {
            _deferDepth--;
            if (_deferDepth > 0)
            {
                return;
            }
            _deferDepth = 0;
            while (PendingRefresh.Count > 0)
            {
                GameObject[] pending = PendingRefresh.ToArray();
                PendingRefresh.Clear();
                foreach (GameObject go in pending)
                {
                    RefreshTree(go);
                }
            }
        }

        /// <summary>
        /// Brings the components of the object and of everything under it in line with their state
        /// (Awake, OnEnable, OnDisable, stopping coroutines); during a build, when the build ends.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (_deferDepth > 0)
            {
                PendingRefresh.Add(go);
                return;
            }
            RefreshTree(go);
        }

        private static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                if (go.IsDestroyed)
                {
                    continue;
                }
                foreach (Component component in go.Components.ToArray())
                {
                    UpdateState(component);
                }
            }
        }

        /// <summary>The object and every object under it, parents before children.</summary>
        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> result = new List<GameObject>();
            AddSubtree(root.transform, result);
            return result;
        }

        private static void AddSubtree(Transform t, List<GameObject> result)
        {
            result.Add(t.gameObject);
            for (int i = 0; i < t.Children.Count; i++)
            {
                AddSubtree(t.Children[i], result);
            }
        }

        private static void UpdateState(Component component)
        {
            if (component.IsDestroyed || component is Transform)
            {
                return;
            }
            GameObject go = component.Owner;
            bool awake = !go.IsDestroyed && go.IsLive && go.activeInHierarchy;
            if (awake && !component.Awoken)
            {
                component.Awoken = true;
                Send(component, "Awake", false, null);
                awake = !go.IsDestroyed && go.IsLive && go.activeInHierarchy && !component.IsDestroyed;
            }
            Behaviour behaviour = component as Behaviour;
            bool run = awake && component.Awoken && ((object)behaviour == null || behaviour.enabled);
            if (run && !component.Running)
            {
                component.Running = true;
                Send(component, "OnEnable", false, null);
            }
            else if (!run && component.Running)
            {
                component.Running = false;
                Send(component, "OnDisable", false, null);
            }
            if (!awake)
            {
                StopCoroutines(component);
            }
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine coroutine in Coroutines)
            {
                if ((object)coroutine.Owner == (object)owner)
                {
                    coroutine.Stop();
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!obj.IsDestroyed && !PendingDestroy.Contains(obj))
            {
                PendingDestroy.Add(obj);
            }
        }

        private static void ProcessDestroys()
        {
            while (PendingDestroy.Count > 0)
            {
                Object[] pending = PendingDestroy.ToArray();
                PendingDestroy.Clear();
                foreach (Object obj in pending)
                {
                    DestroyNow(obj);
                }
            }
            Compact();
        }

        /// <summary>Destroys at once: OnDisable for every running component, then OnDestroy for every awoken one.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.IsDestroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if ((object)go != null)
            {
                List<GameObject> objects = Subtree(go);
                foreach (GameObject g in objects)
                {
                    foreach (Component c in g.Components.ToArray())
                    {
                        Disable(c);
                    }
                }
                foreach (GameObject g in objects)
                {
                    foreach (Component c in g.Components.ToArray())
                    {
                        DestroyComponent(c);
                    }
                }
                foreach (GameObject g in objects)
                {
                    g.IsDestroyed = true;
                }
                go.transform.SetLocal(null, go.transform.localPosition, go.transform.localRotation, go.transform.localScale);
            }
            else if ((object)component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + component.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    return;
                }
                Disable(component);
                DestroyComponent(component);
                if ((object)component.Owner != null)
                {
                    component.Owner.Components.Remove(component);
                }
            }
            else
            {
                obj.IsDestroyed = true;
            }
        }

        private static void Disable(Component component)
        {
            if (component.Running)
            {
                component.Running = false;
                Send(component, "OnDisable", false, null);
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component.IsDestroyed)
            {
                return;
            }
            StopCoroutines(component);
            if (component.Awoken && !(component is Transform))
            {
                Send(component, "OnDestroy", false, null);
            }
            component.IsDestroyed = true;
        }

        private static void Compact()
        {
            AllObjects.RemoveAll(go => go.IsDestroyed);
            AllComponents.RemoveAll(c => c.IsDestroyed);
        }

        /// <summary>The live objects on active GameObjects that are of the type, in creation order.</summary>
        internal static List<Object> FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in AllObjects)
                {
                    if (!go.IsDestroyed && go.IsLive && go.activeInHierarchy)
                    {
                        found.Add(go);
                    }
                }
                return found;
            }
            foreach (Component component in AllComponents)
            {
                if (type.IsInstanceOfType(component) && !component.IsDestroyed && component.Owner.IsLive && component.Owner.activeInHierarchy)
                {
                    found.Add(component);
                }
            }
            return found;
        }

        #endregion

        #region Engine internals: messages

        /// <summary>Sends the message to every component that gets messages (and, if asked, has had Start).</summary>
        private static void SendToRunning(string message, bool hasValue, object value, bool startedOnly)
        {
            foreach (Component component in AllComponents.ToArray())
            {
                if (component.Running && (!startedOnly || component.Started))
                {
                    Send(component, message, hasValue, value);
                }
            }
        }

        internal static void SendMessage(GameObject go, string methodName, bool hasValue, object value)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component component in go.Components.ToArray())
                {
                    if (!component.IsDestroyed && Send(component, methodName, hasValue, value))
                    {
                        received = true;
                    }
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Calls the component's method of that name (any access level, declared on its class or a
        /// base class): with the value if it takes one parameter that fits, else without arguments.
        /// A method returning IEnumerator is started as a coroutine. False when there is none.
        /// </summary>
        internal static bool Send(Component component, string message, bool hasValue, object value)
        {
            MessageMethod[] candidates = FindMethods(component.GetType(), message);
            if (candidates.Length == 0)
            {
                return false;
            }
            MethodInfo method = null;
            bool withValue = false;
            foreach (MessageMethod candidate in candidates)
            {
                if (hasValue && candidate.ParameterCount == 1 && Fits(value, candidate.ParameterType))
                {
                    method = candidate.Method;
                    withValue = true;
                    break;
                }
                if (candidate.ParameterCount == 0 && method == null)
                {
                    method = candidate.Method;
                }
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(component, withValue ? new object[] { value } : null);
                System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (routine != null && (object)behaviour != null)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException ?? e);
            }
            return true;
        }

        private static bool Fits(object value, Type parameterType)
        {
            return value == null ? !parameterType.IsValueType : parameterType.IsInstanceOfType(value);
        }

        /// <summary>The methods of that name on the type and its base classes (overrides counted once), most derived first.</summary>
        private static MessageMethod[] FindMethods(Type type, string name)
        {
            Dictionary<string, MessageMethod[]> byName;
            if (!MessageCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MessageMethod[]>();
                MessageCache[type] = byName;
            }
            MessageMethod[] methods;
            if (!byName.TryGetValue(name, out methods))
            {
                List<MessageMethod> found = new List<MessageMethod>();
                for (Type current = type; current != null && current != typeof(MonoBehaviour) && current != typeof(Behaviour)
                    && current != typeof(Component) && current != typeof(Object); current = current.BaseType)
                {
                    foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name != name || method.IsGenericMethodDefinition
                            || found.Exists(m => m.Method.GetBaseDefinition() == method.GetBaseDefinition()))
                        {
                            continue;
                        }
                        ParameterInfo[] parameters = method.GetParameters();
                        MessageMethod entry = new MessageMethod();
                        entry.Method = method;
                        entry.ParameterCount = parameters.Length;
                        entry.ParameterType = parameters.Length > 0 ? parameters[0].ParameterType : null;
                        found.Add(entry);
                    }
                }
                methods = found.ToArray();
                byName[name] = methods;
            }
            return methods;
        }

        #endregion
    }
}
