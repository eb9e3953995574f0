// A plain stand-in for the Unity engine, which is not rebuilt: the host's frame loop, coroutines, levels,
// downloads and resources. There are no scene files, no physics and no rendering: the host builds each scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const double FrameTime = 0.02;
        internal static double time;
        static int frame;
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, Func<bool> ready)> coroutines = new();
        static readonly List<(Object obj, double due)> destroys = new();

        public static void Run(double seconds)
        {
            var end = time + seconds - 1e-4;
            while (time < end) Frame();
        }

        public static void Frame()
        {
            time += FrameTime;
            frame++;
            var behaviours = Active(roots).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                if (behaviour.Call("Start", null) is IEnumerator routine) StartCoroutine(behaviour, routine);
            }
            foreach (var behaviour in behaviours.Where(b => !b.destroyed)) behaviour.Call("FixedUpdate", null);
            foreach (var behaviour in behaviours.Where(b => !b.destroyed)) behaviour.Call("Update", null);
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.owner.destroyed || !coroutine.ready()) continue;
                coroutines.Remove(coroutine);
                StartCoroutine(coroutine.owner, coroutine.routine);
            }
            foreach (var due in destroys.Where(d => d.due <= time + 1e-4).ToList())
            {
                destroys.Remove(due);
                Remove(due.obj);
            }
            if (SceneManager.pending != null) SceneManager.Load();
        }

        internal static IEnumerable<Transform> Active(IEnumerable<Transform> transforms) =>
            transforms.ToList().Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children).Prepend(t));

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var yielded = routine.Current;
            var started = frame;
            var due = time + ((yielded as WaitForSeconds)?.seconds ?? 0) - 1e-4;
            Func<bool> ready = yielded switch
            {
                WaitForSeconds => () => time >= due,
                WWW www => () => { www.download.Wait(); return true; },
                _ => () => frame > started,
            };
            coroutines.Add((owner, routine, ready));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroys.Add((obj, time + t));
        }

        internal static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                (gameObject.transform.parent?.children ?? roots).Remove(gameObject.transform);
                foreach (var component in gameObject.components) component.destroyed = true;
                foreach (var child in gameObject.transform.children.ToList()) Remove(child.gameObject);
            }
            else if (obj is Component component) component.gameObject.components.Remove(component);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        internal readonly Task download;
        public string text = "";
        public string error;

        public WWW(string url) => download = Task.Run(async () =>
        {
            try { text = await client.GetStringAsync(url); }
            catch (Exception e) { error = e.Message; }
        });
    }

    public static class Application
    {
        public static string openedURL;
        public static string loadedLevelName => SceneManager.loaded;

        /// <summary>
        /// Any name is accepted. The level loads at the end of the frame being run, or of the next
        /// one when called between frames, and every root object is removed. Unity refuses a level
        /// missing from the build settings.
        /// </summary>
        public static void LoadLevel(string name) => SceneManager.pending = name;

        public static void OpenURL(string url)
        {
            // The address is only stored and logged; no browser opens, unlike in Unity.
            openedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        static readonly List<(string path, Object asset)> assets = new();

        public static void Add(string path, Object asset)
        {
            if (asset is GameObject gameObject) Engine.roots.Remove(gameObject.transform);
            assets.Add((path, asset));
        }

        public static Object Load(string path) => assets.LastOrDefault(a => a.path == path).asset;

        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => a.path.StartsWith(path + "/")).Select(a => a.asset).OfType<T>().ToArray();
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public static class Physics2D
    {
        // No physics: only a flat ground at y = 0.
        public static bool Linecast(Vector2 start, Vector2 end, LayerMask layerMask) => Math.Min(start.y, end.y) <= 0;
    }

    public static class Input
    {
        // No keyboard: the on-screen buttons move the fighters.
        public static float GetAxisRaw(string axisName) => 0;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
        public static float RandomRange(float min, float max) => Range(min, max);
        public static float value => (float)(random.Next() / (double)(int.MaxValue - 1));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string loaded = "";
        internal static string pending;

        internal static void Load()
        {
            foreach (var root in Engine.roots.ToList()) Engine.Remove(root.gameObject);
            loaded = pending;
            pending = null;
        }
    }
}
