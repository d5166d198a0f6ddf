// Stand-in for the Unity engine's player loop, which the real engine runs natively: it keeps the
// scene's objects, sends the MonoBehaviour messages by reflection, runs coroutines and invokes,
// destroys objects at the end of the frame, loads levels from the scenes registered with it
// (there are no scene files), and copies objects for Instantiate. The start program and the tests
// step it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        #region State

        internal static bool s_CreatingAsset;
        private static int s_Suspended;
        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Action> s_SceneComposers = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_MethodCache =
            new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static int s_PendingLevel = -1;
        private static bool s_PendingAdditive;
        private static AsyncOperation s_PendingOperation;
        private static float s_FixedAccumulator;

        /// <summary>The build settings: the scene names in build-index order.</summary>
        public static readonly List<string> Scenes = new List<string>();

        /// <summary>Called once per fixed step, after FixedUpdate (the physics step).</summary>
        public static event Action<float> FixedStep;

        /// <summary>Called at the start of every frame, before the scripts' Update (input devices).</summary>
        public static event Action FrameStart;

        /// <summary>When set, an exception thrown by a script message is thrown on, instead of only logged.</summary>
        public static bool RethrowExceptions { get; set; }

        #endregion

        #region Set-up for the start program and the tests

        /// <summary>Adds a scene to the build settings; aCompose creates its objects when it loads.</summary>
        public static void RegisterScene(string aName, Action aCompose = null)
        {
            if (!Scenes.Contains(aName))
            {
                Scenes.Add(aName);
            }
            s_SceneComposers[aName] = aCompose;
        }

        /// <summary>Makes an asset found by Resources.Load under aPath (a prefab, for instance).</summary>
        public static void RegisterResource(string aPath, Object aAsset)
        {
            s_Resources[aPath] = aAsset;
        }

        internal static Object Registered(string aPath)
        {
            return s_Resources.TryGetValue(aPath, out Object lAsset) ? lAsset : null;
        }

        /// <summary>A prefab: a GameObject that is an asset, out of the scene, sent no message.</summary>
        public static GameObject CreatePrefab(string aName)
        {
            s_CreatingAsset = true;
            try
            {
                return new GameObject(aName);
            }
            finally
            {
                s_CreatingAsset = false;
            }
        }

        /// <summary>Sets a serialized field, as the inspector does; walks the base classes.</summary>
        public static void SetField(object aTarget, string aField, object aValue)
        {
            FieldInfo lField = SerializedData.FindField(aTarget.GetType(), aField);
            if (lField == null)
            {
                throw new MissingFieldException(aTarget.GetType().Name, aField);
            }
            lField.SetValue(aTarget, aValue);
        }

        /// <summary>Reads a field of a component or asset, as the inspector shows it.</summary>
        public static T GetField<T>(object aTarget, string aField)
        {
            FieldInfo lField = SerializedData.FindField(aTarget.GetType(), aField);
            if (lField == null)
            {
                throw new MissingFieldException(aTarget.GetType().Name, aField);
            }
            return (T)lField.GetValue(aTarget);
        }

        /// <summary>Destroys every object, forgets the scenes and resources, and sets the clocks back.</summary>
        public static void Reset()
        {
            foreach (GameObject lGo in s_GameObjects.ToArray())
            {
                if (lGo.transform.parent == null)
                {
                    DestroyNow(lGo);
                }
            }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_DestroyQueue.Clear();
            s_Resources.Clear();
            Resources.ClearCache();
            Scenes.Clear();
            s_SceneComposers.Clear();
            s_PendingLevel = -1;
            s_PendingOperation = null;
            s_FixedAccumulator = 0f;
            FixedStep = null;
            FrameStart = null;
            Application.ResetState();
            Time.ResetState();
            Input.ResetState();
            Screen.ResetState();
            PlayerPrefs.ResetState();
            Physics.ResetState();
            Devices.ResetState();
            RaiseResetting();
        }

        #endregion

        #region Frame loop

        /// <summary>Runs one frame of aDeltaTime seconds.</summary>
        public static void Step(float aDeltaTime = 1f / 60f)
        {
            ProcessLevelLoad();
            Time.Advance(aDeltaTime);
            Input.BeginFrame();
            FrameStart?.Invoke();

            s_FixedAccumulator += Time.deltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                // Only started behaviours get FixedUpdate, and Start is sent after this loop, so a
                // behaviour added since the last frame misses the fixed steps of its first frame;
                // Unity calls Start before the first FixedUpdate.
                ForEachActive(b => b.m_Started, b => SendMessageTo(b, "FixedUpdate"));
                FixedStep?.Invoke(Time.fixedDeltaTime);
            }

            ForEachActive(b => !b.m_Started, StartBehaviour);
            ForEachActive(b => b.m_Started, b => SendMessageTo(b, "Update"));
            RunCoroutines(false);
            ForEachActive(b => b.m_Started, b => SendMessageTo(b, "LateUpdate"));
            // WaitForEndOfFrame coroutines resume right after LateUpdate because nothing is drawn;
            // Unity resumes them after the frame is rendered.
            RunCoroutines(true);
            ProcessDestroyQueue();
            ProcessLevelLoad();
        }

        /// <summary>Runs frames of aDeltaTime until aSeconds have passed.</summary>
        public static void Run(float aSeconds, float aDeltaTime = 1f / 60f)
        {
            int lFrames = Math.Max(1, (int)Math.Ceiling(aSeconds / aDeltaTime - 1e-4f));
            for (int i = 0; i < lFrames; i++)
            {
                Step(aDeltaTime);
            }
        }

        private static void ForEachActive(Func<MonoBehaviour, bool> aFilter, Action<MonoBehaviour> aAction)
        {
            foreach (MonoBehaviour lBehaviour in s_Behaviours.ToArray())
            {
                if (lBehaviour != null && lBehaviour.m_Awoken && lBehaviour.isActiveAndEnabled && aFilter(lBehaviour))
                {
                    aAction(lBehaviour);
                }
            }
        }

        private static void StartBehaviour(MonoBehaviour aBehaviour)
        {
            aBehaviour.m_Started = true;
            SendMessageTo(aBehaviour, "Start");
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour aOwner, IEnumerator aRoutine)
        {
            if (aRoutine == null)
            {
                return null;
            }
            if (!aOwner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + aOwner.name +
                               "' is inactive!");
                return null;
            }
            Coroutine lCoroutine = new Coroutine(aOwner, aRoutine);
            aOwner.m_Coroutines.Add(lCoroutine);
            Advance(lCoroutine);
            return lCoroutine;
        }

        private static void RunCoroutines(bool aEndOfFrame)
        {
            foreach (MonoBehaviour lBehaviour in s_Behaviours.ToArray())
            {
                foreach (Coroutine lCoroutine in lBehaviour.m_Coroutines.ToArray())
                {
                    if (!lCoroutine.m_Done && IsReady(lCoroutine, aEndOfFrame))
                    {
                        Advance(lCoroutine);
                    }
                }
            }
        }

        private static bool IsReady(Coroutine aCoroutine, bool aEndOfFrame)
        {
            object lWaiting = aCoroutine.m_Waiting;
            if (lWaiting is WaitForEndOfFrame)
            {
                return aEndOfFrame;
            }
            if (aEndOfFrame || aCoroutine.m_ResumeTime < 0f && Time.frameCount <= (int)-aCoroutine.m_ResumeTime)
            {
                return false;
            }
            switch (lWaiting)
            {
                case WaitForSeconds _:
                    return Time.time >= aCoroutine.m_ResumeTime - 1e-5f;
                case Coroutine lOther:
                    return lOther.m_Done;
                case AsyncOperation lOperation:
                    return lOperation.isDone;
                case CustomYieldInstruction lCustom:
                    return !lCustom.keepWaiting;
                default:
                    return true;
            }
        }

        private static void Advance(Coroutine aCoroutine)
        {
            while (aCoroutine.m_Stack.Count > 0 && !aCoroutine.m_Done)
            {
                IEnumerator lTop = aCoroutine.m_Stack.Peek();
                bool lMoved;
                try
                {
                    lMoved = lTop.MoveNext();
                }
                catch (Exception lException)
                {
                    aCoroutine.Stop();
                    Report(lException);
                    return;
                }
                if (!lMoved)
                {
                    aCoroutine.m_Stack.Pop();
                    continue;
                }
                object lCurrent = lTop.Current;
                if (lCurrent is IEnumerator lNested && !(lCurrent is CustomYieldInstruction))
                {
                    aCoroutine.m_Stack.Push(lNested);
                    continue;
                }
                aCoroutine.m_Waiting = lCurrent;
                aCoroutine.m_ResumeTime = lCurrent is WaitForSeconds lWait
                    ? Time.time + lWait.m_Seconds
                    : -Time.frameCount;
                return;
            }
            aCoroutine.m_Done = true;
            aCoroutine.m_Owner.m_Coroutines.Remove(aCoroutine);
        }

        #endregion

        #region Messages

        /// <summary>Calls the named message method (any visibility, base classes too); false when it has none.</summary>
        internal static bool SendMessageTo(object aTarget, string aMethodName, object aValue = null)
        {
            MethodInfo lMethod = FindMethod(aTarget.GetType(), aMethodName);
            if (lMethod == null)
            {
                return false;
            }
            object lResult = Invoke(aTarget, lMethod, aValue);
            if (lResult is IEnumerator lRoutine && aTarget is MonoBehaviour lBehaviour)
            {
                StartCoroutine(lBehaviour, lRoutine);
            }
            return true;
        }

        internal static object Call(object aTarget, string aMethodName, object aValue)
        {
            MethodInfo lMethod = FindMethod(aTarget.GetType(), aMethodName);
            return lMethod == null ? null : Invoke(aTarget, lMethod, aValue);
        }

        private static object Invoke(object aTarget, MethodInfo aMethod, object aValue)
        {
            object[] lArguments = aMethod.GetParameters().Length == 0 ? null : new[] { aValue };
            try
            {
                return aMethod.Invoke(aTarget, lArguments);
            }
            catch (TargetInvocationException lException)
            {
                Report(lException.InnerException);
                return null;
            }
        }

        private static void Report(Exception aException)
        {
            if (RethrowExceptions)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(aException).Throw();
            }
            Debug.LogException(aException);
        }

        private static MethodInfo FindMethod(Type aType, string aName)
        {
            if (!s_MethodCache.TryGetValue(aType, out Dictionary<string, MethodInfo> lMethods))
            {
                lMethods = new Dictionary<string, MethodInfo>();
                s_MethodCache[aType] = lMethods;
            }
            if (!lMethods.TryGetValue(aName, out MethodInfo lMethod))
            {
                for (Type lType = aType; lType != null && lMethod == null; lType = lType.BaseType)
                {
                    lMethod = lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                               BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == aName && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                        .OrderBy(m => m.GetParameters().Length)
                        .FirstOrDefault();
                }
                lMethods[aName] = lMethod;
            }
            return lMethod;
        }

        #endregion

        #region Objects

        internal static void Register(GameObject aGameObject)
        {
            s_GameObjects.Add(aGameObject);
        }

        internal static void Register(Component aComponent)
        {
            if (aComponent is MonoBehaviour lBehaviour)
            {
                s_Behaviours.Add(lBehaviour);
            }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_GameObjects.Where(g => !g.m_IsAsset && !g.m_Destroyed).ToArray();
        }

        internal static IEnumerable<Object> FindAll(Type aType, bool aIncludeInactive)
        {
            if (typeof(GameObject).IsAssignableFrom(aType))
            {
                return SceneObjects().Where(g => aIncludeInactive || g.activeInHierarchy);
            }
            return SceneObjects()
                .Where(g => aIncludeInactive || g.activeInHierarchy)
                .SelectMany(g => g.m_Components)
                .Where(c => aType.IsInstanceOfType(c) && (aIncludeInactive || !(c is Behaviour b) || b.enabled))
                .Cast<Object>();
        }

        internal static void OnComponentAdded(Component aComponent)
        {
            if (s_Suspended == 0 && aComponent is MonoBehaviour lBehaviour && aComponent.gameObject.activeInHierarchy)
            {
                Wake(lBehaviour);
            }
        }

        private static void Wake(MonoBehaviour aBehaviour)
        {
            if (!aBehaviour.m_Awoken)
            {
                aBehaviour.m_Awoken = true;
                SendMessageTo(aBehaviour, "Awake");
            }
            if (aBehaviour.m_Enabled && !aBehaviour.m_OnEnableSent && aBehaviour.gameObject.activeInHierarchy &&
                !aBehaviour.m_Destroyed)
            {
                aBehaviour.m_OnEnableSent = true;
                SendMessageTo(aBehaviour, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour aBehaviour, bool aStopCoroutines)
        {
            if (aBehaviour.m_OnEnableSent)
            {
                aBehaviour.m_OnEnableSent = false;
                SendMessageTo(aBehaviour, "OnDisable");
            }
            if (aStopCoroutines)
            {
                aBehaviour.StopAllCoroutines();
            }
        }

        internal static void OnEnabledChanged(Behaviour aBehaviour)
        {
            if (!(aBehaviour is MonoBehaviour lBehaviour) || s_Suspended > 0 || !lBehaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (lBehaviour.m_Enabled)
            {
                Wake(lBehaviour);
            }
            else
            {
                Sleep(lBehaviour, false);
            }
        }

        internal static void OnActiveChanged(GameObject aGameObject, bool aWasActive)
        {
            if (s_Suspended > 0 || aGameObject.activeInHierarchy == aWasActive)
            {
                return;
            }
            bool lActive = aGameObject.activeInHierarchy;
            foreach (MonoBehaviour lBehaviour in aGameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (lActive && lBehaviour.gameObject.activeInHierarchy)
                {
                    Wake(lBehaviour);
                }
                else if (!lActive)
                {
                    Sleep(lBehaviour, true);
                }
            }
        }

        internal static void ScheduleDestroy(Object aObject, float aDelay)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(aObject, Time.time + aDelay));
        }

        private static void ProcessDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> lEntry in s_DestroyQueue.ToArray())
            {
                if (lEntry.Value <= Time.time + 1e-5f)
                {
                    s_DestroyQueue.Remove(lEntry);
                    if (lEntry.Key != null)
                    {
                        DestroyNow(lEntry.Key);
                    }
                }
            }
        }

        internal static void DestroyNow(Object aObject)
        {
            switch (aObject)
            {
                case GameObject lGo:
                    foreach (Transform lChild in lGo.transform.Children)
                    {
                        DestroyNow(lChild.gameObject);
                    }
                    foreach (Component lComponent in lGo.m_Components.ToArray().Reverse())
                    {
                        DestroyComponent(lComponent);
                    }
                    lGo.transform.m_Parent?.m_Children.Remove(lGo.transform);
                    lGo.m_Destroyed = true;
                    s_GameObjects.Remove(lGo);
                    break;
                case Transform _:
                    Debug.LogError("Can't destroy Transform component. Destroy the GameObject instead.");
                    break;
                case Component lComponent:
                    DestroyComponent(lComponent);
                    lComponent.gameObject.m_Components.Remove(lComponent);
                    break;
                default:
                    SendMessageTo(aObject, "OnDisable");
                    SendMessageTo(aObject, "OnDestroy");
                    aObject.m_Destroyed = true;
                    break;
            }
        }

        private static void DestroyComponent(Component aComponent)
        {
            if (aComponent.m_Destroyed)
            {
                return;
            }
            if (aComponent is MonoBehaviour lBehaviour)
            {
                Sleep(lBehaviour, true);
                if (lBehaviour.m_Awoken)
                {
                    SendMessageTo(lBehaviour, "OnDestroy");
                }
                s_Behaviours.Remove(lBehaviour);
            }
            aComponent.OnDestroyedByEngine();
            aComponent.m_Destroyed = true;
        }

        #endregion

        #region Instantiate

        internal static Object Clone(Object aOriginal, Transform aParent, Vector3? aPosition = null,
            Quaternion? aRotation = null)
        {
            if (aOriginal == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (!(aOriginal is GameObject) && !(aOriginal is Component))
            {
                Object lCopy = (Object)Activator.CreateInstance(aOriginal.GetType(), true);
                SerializedData.Copy(aOriginal, lCopy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                lCopy.name = aOriginal.name + "(Clone)";
                return lCopy;
            }
            GameObject lSource = aOriginal as GameObject ?? ((Component)aOriginal).gameObject;
            Dictionary<object, object> lMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject lClone;
            s_Suspended++;
            try
            {
                lClone = CloneTree(lSource, lMap);
                foreach (KeyValuePair<object, object> lPair in lMap.ToArray())
                {
                    if (lPair.Key is Component && !(lPair.Key is Transform))
                    {
                        SerializedData.Copy(lPair.Key, lPair.Value, lMap);
                    }
                }
                lClone.name = lSource.name + "(Clone)";
                if (aParent != null)
                {
                    lClone.transform.SetParent(aParent, false);
                }
                if (aPosition.HasValue)
                {
                    lClone.transform.position = aPosition.Value;
                }
                if (aRotation.HasValue)
                {
                    lClone.transform.rotation = aRotation.Value;
                }
            }
            finally
            {
                s_Suspended--;
            }
            OnActiveChanged(lClone, false);
            return (Object)lMap[aOriginal];
        }

        private static GameObject CloneTree(GameObject aSource, Dictionary<object, object> aMap)
        {
            GameObject lClone = new GameObject(aSource.name);
            lClone.tag = aSource.tag;
            lClone.layer = aSource.layer;
            lClone.m_ActiveSelf = aSource.m_ActiveSelf;
            aMap[aSource] = lClone;
            lClone.AddComponent(aSource.transform.GetType());
            aSource.transform.CopyLayoutTo(lClone.transform);
            aMap[aSource.transform] = lClone.transform;
            lClone.transform.m_LocalPosition = aSource.transform.m_LocalPosition;
            lClone.transform.m_LocalRotation = aSource.transform.m_LocalRotation;
            lClone.transform.m_LocalScale = aSource.transform.m_LocalScale;
            HashSet<Component> lUsed = new HashSet<Component> { lClone.transform };
            foreach (Component lComponent in aSource.m_Components.Skip(1))
            {
                // A component that a [RequireComponent] already added stands for its original.
                Component lCopy = lClone.m_Components.FirstOrDefault(c => c.GetType() == lComponent.GetType() && !lUsed.Contains(c))
                                  ?? lClone.AddComponent(lComponent.GetType());
                lUsed.Add(lCopy);
                if (lComponent is Behaviour lBehaviour)
                {
                    ((Behaviour)lCopy).m_Enabled = lBehaviour.m_Enabled;
                }
                aMap[lComponent] = lCopy;
            }
            foreach (Transform lChild in aSource.transform.Children)
            {
                GameObject lChildClone = CloneTree(lChild.gameObject, aMap);
                lChildClone.transform.m_Parent = lClone.transform;
                lClone.transform.m_Children.Add(lChildClone.transform);
            }
            return lClone;
        }

        #endregion

        #region Levels

        internal static void RequestLevel(int aIndex, bool aAdditive, AsyncOperation aOperation)
        {
            if (aIndex < 0 || aIndex >= Scenes.Count)
            {
                Debug.LogError("Level '" + aIndex + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_PendingLevel = aIndex;
            s_PendingAdditive = aAdditive;
            s_PendingOperation = aOperation;
            if (aOperation != null)
            {
                // Progress jumps straight to 0.9, and the whole load happens at the next
                // ProcessLevelLoad (end of this frame or start of the next), rather than over
                // several frames in the background as in Unity.
                aOperation.progress = 0.9f;
            }
            Application.isLoadingLevel = true;
        }

        /// <summary>Loads the requested level now, if one is waiting; the frame loop calls it itself.</summary>
        public static void ProcessLevelLoad()
        {
            if (s_PendingLevel < 0 || s_PendingOperation != null && !s_PendingOperation.allowSceneActivation)
            {
                return;
            }
            int lIndex = s_PendingLevel;
            AsyncOperation lOperation = s_PendingOperation;
            s_PendingLevel = -1;
            s_PendingOperation = null;
            if (!s_PendingAdditive)
            {
                foreach (GameObject lGo in SceneObjects().Where(g => g.transform.parent == null && !g.m_KeepOnLoad))
                {
                    DestroyNow(lGo);
                }
                foreach (KeyValuePair<Object, float> lEntry in s_DestroyQueue.ToArray())
                {
                    if (lEntry.Key == null)
                    {
                        s_DestroyQueue.Remove(lEntry);
                    }
                }
                Application.loadedLevel = lIndex;
                Application.loadedLevelName = Scenes[lIndex];
                Time.timeSinceLevelLoad = 0f;
            }
            s_SceneComposers.TryGetValue(Scenes[lIndex], out Action lCompose);
            lCompose?.Invoke();
            Application.isLoadingLevel = false;
            if (lOperation != null)
            {
                lOperation.progress = 1f;
                lOperation.isDone = true;
            }
            ForEachActive(b => true, b => SendMessageTo(b, "OnLevelWasLoaded", lIndex));
        }

        #endregion
    }
}
