/*
 * Stand-in for the Unity engine's player loop: scenes by build index, frames in Unity's order,
 * coroutines, time, prefs and the application. Engine is the stand-in's own: the start and the
 * tests register scene builders, step frames and clear everything through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int pendingScene = -1, sceneIndex, frameCount;
        static float time, fixedTime;

        public static void Scene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Frame();
            }
        }

        public static void Frame(float seconds = 1f / 60)
        {
            if (pendingScene >= 0)
            {
                sceneIndex = pendingScene;
                pendingScene = -1;
                foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                {
                    DestroyNow(root);
                }
                scenes[sceneIndex]();
            }
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in Behaviours(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
                if (b.enabled)
                {
                    b.Call("OnEnable");
                }
            }
            foreach (var b in Behaviours(b => b.awoken && !b.started && b.enabled))
            {
                b.started = true;
                b.Call("Start");
            }
            float frameDelta = Time.deltaTime;
            fixedTime += frameDelta;
            while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            Each("Update");
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (frameCount > c.frame && time + 0.0001f >= c.until)
                {
                    coroutines.Remove(c);
                    Resume(c);
                }
            }
            Each("LateUpdate");
            foreach (var o in objects.Where(o => o.destroying).ToArray())
            {
                DestroyNow(o);
            }
        }

        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            scenes.Clear();
            pendingScene = -1;
            sceneIndex = frameCount = 0;
            time = fixedTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            Application.dataPath = Application.defaultDataPath;
            PlayerPrefs.DeleteAll();
        }

        internal static void Resume(Coroutine c)
        {
            if (c.routine.MoveNext())
            {
                c.frame = frameCount;
                c.until = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
                coroutines.Add(c);
            }
        }

        static MonoBehaviour[] Behaviours(Func<MonoBehaviour, bool> which)
        {
            return objects.Where(o => o.activeInHierarchy && !o.destroying && !o.destroyed).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(which).ToArray();
        }

        static void Each(string methodName)
        {
            foreach (var b in Behaviours(b => b.started && b.enabled))
            {
                if (b.gameObject.activeInHierarchy && b.enabled)
                {
                    b.Call(methodName);
                }
            }
        }

        static void DestroyNow(GameObject root)
        {
            root.transform.SetParent(null);
            foreach (var go in root.transform.Hierarchy().Select(t => t.gameObject).ToArray())
            {
                foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                {
                    b.Call("OnDestroy");
                }
                go.destroyed = true;
                objects.Remove(go);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        internal static readonly string defaultDataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string dataPath = defaultDataPath;
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.sceneIndex };
        }
    }
}
