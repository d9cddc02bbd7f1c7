// Stand-in for the Unity engine, which is not here: only the members that the game's scripts call,
// plus EngineLoop, the engine's own part (it keeps the live behaviours and runs frames as Unity does).
// Nothing is drawn or played.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineLoop.s_Behaviours.Find(b => b is T) as T;
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> m_Components = new List<Component>();

        public GameObject(string i_Name)
        {
            name = i_Name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool i_Value) { activeSelf = i_Value; }

        /// Adds the component; a behaviour joins the engine's live behaviours and its Awake runs.
        public T AddComponent<T>() where T : Component
        {
            T lComponent = System.Activator.CreateInstance<T>();
            lComponent.gameObject = this;
            lComponent.name = name;
            m_Components.Add(lComponent);
            if (lComponent is MonoBehaviour lBehaviour)
            {
                EngineLoop.Add(lBehaviour);
            }
            return lComponent;
        }

        public T GetComponent<T>() where T : Component
        {
            return m_Components.Find(c => c is T) as T;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component { }

    /// Plays one named clip at a time; nothing moves.
    public class Animation : Component
    {
        string m_Clip;

        public void Play(string i_Clip) { m_Clip = i_Clip; }
        public void Stop(string i_Clip) { if (m_Clip == i_Clip) m_Clip = null; }
        public bool IsPlaying(string i_Clip) { return m_Clip == i_Clip; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float i_X, float i_Y, float i_Z) { x = i_X; y = i_Y; z = i_Z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        /// max is excluded; min when both are equal.
        public static int Range(int i_Min, int i_Max) { return s_Random.Next(i_Min, i_Max); }

        /// Both ends included.
        public static float Range(float i_Min, float i_Max)
        {
            return i_Min + (i_Max - i_Min) * s_Random.Next(0, (1 << 24) + 1) / (1 << 24);
        }
    }

    public class HideInInspector : System.Attribute { }

    public static class Debug
    {
        public static void Log(object i_Message) { System.Console.WriteLine(i_Message); }
        public static void LogError(object i_Message) { System.Console.Error.WriteLine(i_Message); }
    }

    public static class Application
    {
        /// Where the asset bundles are: one folder per bundle, named after it.
        public static string streamingAssetsPath = Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets");
    }

    public class TextAsset : Object
    {
        public TextAsset(string i_Text) { text = i_Text; }
        public string text { get; }
    }

    /// A bundle is a folder; its assets are the files in it, and only text assets are read.
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        string m_Folder;

        public static AssetBundle LoadFromFile(string i_Path)
        {
            if (!Directory.Exists(i_Path))
            {
                return null;
            }
            AssetBundle lBundle = new AssetBundle { m_Folder = i_Path };
            s_Loaded.Add(lBundle);
            return lBundle;
        }

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() { return s_Loaded; }

        public Object LoadAsset(string i_Name, System.Type i_Type)
        {
            string lPath = Path.Combine(m_Folder, i_Name);
            return i_Type == typeof(TextAsset) && File.Exists(lPath) ? new TextAsset(File.ReadAllText(lPath)) : null;
        }

        public void Unload(bool i_UnloadAllLoadedObjects) { s_Loaded.Remove(this); }
    }

    /// The engine's own part, shared by the example and the tests.
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> s_Started = new HashSet<MonoBehaviour>();

        /// Forgets every behaviour and sets the clock back to zero.
        public static void NewScene()
        {
            s_Behaviours.Clear();
            s_Started.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
        }

        internal static void Add(MonoBehaviour i_Behaviour)
        {
            s_Behaviours.Add(i_Behaviour);
            Call(i_Behaviour, "Awake");
        }

        /// Moves the clock on, then calls Start once and Update on every behaviour of an active object.
        public static void RunFrame(float i_Seconds)
        {
            Time.deltaTime = i_Seconds;
            Time.time += i_Seconds;
            MonoBehaviour[] lLive = s_Behaviours.FindAll(b => b.gameObject.activeSelf).ToArray();
            foreach (MonoBehaviour lBehaviour in lLive)
            {
                if (s_Started.Add(lBehaviour))
                {
                    Call(lBehaviour, "Start");
                }
            }
            foreach (MonoBehaviour lBehaviour in lLive)
            {
                Call(lBehaviour, "Update");
            }
        }

        static void Call(MonoBehaviour i_Behaviour, string i_Method)
        {
            for (System.Type lType = i_Behaviour.GetType(); lType != null; lType = lType.BaseType)
            {
                MethodInfo lMethod = lType.GetMethod(i_Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (lMethod != null)
                {
                    lMethod.CreateDelegate<System.Action>(i_Behaviour)();
                    return;
                }
            }
        }
    }
}
