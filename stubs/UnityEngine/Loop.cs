// Stand-in for the Unity engine (UnityEngine): the frame loop, time, coroutines, the application and the log.
// Not Unity; written from Unity's documented behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The one entry the host calls: RunFrame runs one frame, which is also one fixed step; Reset
    /// empties the world for a new scene.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static int frame;
        private static readonly RenderTexture source = new RenderTexture(), destination = new RenderTexture();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
                Object.Destroy(gameObject);
            scripts.Clear();
            coroutines.Clear();
            time = 0;
            frame = 0;
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
        }

        public static void RunFrame()
        {
            scripts.RemoveAll(s => s.destroyed);
            MonoBehaviour[] all = scripts.ToArray();
            // Awake waits here for the next RunFrame, whereas Unity calls it as soon as a
            // component is added to an active object.
            foreach (MonoBehaviour script in all.Where(s => !s.awoken && s.gameObject.activeInHierarchy))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (MonoBehaviour script in all.Where(s => s.awoken && !s.started && Live(s)))
            {
                script.started = true;
                Call(script, "Start");
            }
            Each(all, "FixedUpdate");
            // Exactly one fixed step runs per frame, whereas Unity runs as many FixedUpdate steps
            // as elapsed time calls for, which may be none or several.
            Physics.Step();
            Each(all, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed || (frame >= coroutine.resumeFrame && time >= coroutine.resumeAt - 1e-6 && !Advance(coroutine)))
                    coroutines.Remove(coroutine);
            }
            Each(all, "LateUpdate");
            Camera camera = Camera.main;
            if (camera)
            {
                foreach (MonoBehaviour script in camera.GetComponents<MonoBehaviour>().Where(s => s.started && s.enabled))
                    Call(script, "OnRenderImage", source, destination);
            }
            frame++;
            time += Time.deltaTime;
        }

        private static bool Live(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        private static void Each(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour script in all)
            {
                if (script.started && Live(script))
                    Call(script, message);
            }
        }

        /// <summary>
        /// Moves a coroutine to its next yield; false once it has ended.
        /// </summary>
        internal static bool Advance(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return false;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = wait != null ? time + wait.seconds : 0;
            coroutine.resumeFrame = frame + 1;
            return true;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                methods[key] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls a message by name, private ones too, with as many of the values as it takes.
        /// </summary>
        internal static bool Call(MonoBehaviour script, string name, params object[] values)
        {
            MethodInfo method = Find(script.GetType(), name);
            if (method == null)
                return false;
            try
            {
                method.Invoke(script, values.Take(method.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            catch (Exception e) when (e is ArgumentException || e is TargetParameterCountException)
            {
                Debug.LogError(name + ": " + e.Message);
            }
            return true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in this stub, whereas Unity's deltaTime is each frame's measured duration.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)EngineLoop.time; } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// A folder of this user's, made if missing; tests may point it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity's persistentDataPath has no setter; this one can be reassigned.
            set { dataPath = value; }
        }

        /// <summary>
        /// Only prints the URL, whereas Unity opens it in the browser or a matching app.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
