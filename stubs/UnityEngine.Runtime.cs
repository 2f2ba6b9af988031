// Stand-in for the Unity engine's runtime services (UnityEngine): time, input, application,
// resources, player prefs, logging, immediate GUI, physics line casts and the built-in components
// that the scripts use. It is not Unity; nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { None, C }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, LinuxPlayer, Android, IPhonePlayer
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>The host sets where the game runs and whether it is playing.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying = true;
        public static string loadedLevelName = string.Empty;
        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        /// <summary>
        /// Only records the name; Unity would load that scene and destroy the current scene's
        /// objects, which here all stay in place.
        /// </summary>
        public static void LoadLevel(string name) { loadedLevelName = name; }

        public static void Quit()
        {
            // Only raises the quitting event and the run goes on, whereas Unity's player closes.
            if (quitting != null) quitting();
        }

        internal static void Log(string message)
        {
            Console.Error.WriteLine(message);
            // The stack trace passed on is always empty; Unity gives its listeners the stack trace
            // of the logging call.
            if (logMessageReceived != null) logMessageReceived(message, string.Empty, LogType.Log);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString()); }

        /// <summary>
        /// Draws nothing; in Unity the line shows in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Loads from the Resources folder beside the program: a prefab file gives a blank game
    /// object of that name, any other file a TextAsset.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (file.EndsWith(".prefab")) asset = new GameObject(Path.GetFileName(path), false);
            else asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            loaded[path] = asset;
            return asset;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class GUILayout
    {
        /// <summary>The labels drawn in the last GUI pass.</summary>
        public static readonly List<string> lastLabels = new List<string>();

        public static void BeginArea(Rect screenRect) { }

        public static void Label(string text) { lastLabels.Add(text); }

        public static void EndArea() { }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Collider : Component { }

    /// <summary>An axis-aligned box: the object's rotation is not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            Vector3 d = end - start;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>(false))
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 c = box.transform.TransformPoint(box.center);
                Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
                float enter = 0, exit = 1;
                float[] s = { start.x, start.y, start.z }, dd = { d.x, d.y, d.z };
                float[] min = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) };
                float[] max = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (dd[i] == 0)
                    {
                        if (s[i] < min[i] || s[i] > max[i]) enter = 2;
                        continue;
                    }
                    float t1 = (min[i] - s[i]) / dd[i], t2 = (max[i] - s[i]) / dd[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                // A box that contains the start point gives enter 0 and is hit at the start
                // itself, whereas Unity's Linecast ignores colliders that its start lies inside.
                if (enter <= exit && enter < best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { point = start + d * enter };
                }
            }
            return best <= 1;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>(false).FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Sprite : Object { }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps what is set on it; the frame calls OnAnimatorIK on its object's scripts.</summary>
    public class Animator : Behaviour
    {
        private string state;
        private readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        private readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        private readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        private readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>();
        private readonly Dictionary<AvatarIKGoal, float> rotationWeights = new Dictionary<AvatarIKGoal, float>();

        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { float w; return layerWeights.TryGetValue(layerIndex, out w) ? w : 0; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return ikPositions.TryGetValue(goal, out v) ? v : Vector3.zero; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[goal] = goalRotation; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { Quaternion q; return ikRotations.TryGetValue(goal, out q) ? q : Quaternion.identity; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { positionWeights[goal] = value; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { float w; return positionWeights.TryGetValue(goal, out w) ? w : 0; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { rotationWeights[goal] = value; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { float w; return rotationWeights.TryGetValue(goal, out w) ? w : 0; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>The host's part: it runs frames and gives the input for the next one.</summary>
    public static class Host
    {
        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        /// <summary>One frame: Start, Update, due Invokes, coroutines, tweens, IK, LateUpdate, OnGUI.</summary>
        public static void RunFrame(float seconds = 1f / 30)
        {
            Time.Advance(seconds);
            Each(m => m.DoStart());
            Each(m => m.Call("Update"));
            Each(m => m.RunInvokes());
            Each(m => m.StepCoroutines());
            DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (Animator animator in Object.FindObjectsOfType<Animator>(false).Where(a => a.enabled))
                foreach (MonoBehaviour m in animator.GetComponents<MonoBehaviour>()) m.Call("OnAnimatorIK");
            Each(m => m.Call("LateUpdate"));
            GUILayout.lastLabels.Clear();
            Each(m => m.Call("OnGUI"));
            Input.keysDown.Clear();
        }

        public static void RunFor(float seconds)
        {
            for (float t = 0; t < seconds; t += 1f / 30) RunFrame();
        }

        /// <summary>Unloads the scene: every object is destroyed and every tween killed.</summary>
        public static void Clear()
        {
            foreach (GameObject g in GameObject.scene.ToArray()) Object.DestroyImmediate(g);
            DG.Tweening.DOTween.tweens.Clear();
            Input.axes.Clear();
            Time.timeScale = 1f;
        }

        private static void Each(Action<MonoBehaviour> step)
        {
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>(false))
                if (m && m.enabled && m.gameObject.activeInHierarchy) step(m);
        }
    }
}
