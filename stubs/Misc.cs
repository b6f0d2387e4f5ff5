// Stand-in for Unity's animator, renderers, audio (a device: it plays nothing), Resources and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>A current state and the time in it; each clip lasts 1 s.</summary>
    public class Animator : Behaviour
    {
        public string defaultState = "";
        /// <summary>Animation events: a state and the method of the object's behaviours its clip calls.</summary>
        public Dictionary<string, string> events = new Dictionary<string, string>();
        internal string state = "";
        internal float time;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Only stores the value; nothing here reads it, so no state change follows, unlike Unity,
        /// where bool parameters drive transitions.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name)
        {
            // Jumps to the named state at once and runs its mapped method immediately. In Unity, a
            // trigger is a parameter that a transition consumes later, and events fire at points
            // in the clip.
            state = name;
            time = 0;
            if (events.TryGetValue(name, out string method))
            {
                Engine.SendAll(gameObject, method);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, time = time };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        internal float time;
        public bool IsName(string name) => name == state;
        public float normalizedTime => time / 1f;
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
        public Color color = Color.white;
    }

    public class LineRenderer : Behaviour
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true from here on, even for a clip that does not loop, unlike Unity,
        /// where it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A GameObject template from Resources/path.json, or a clip when Resources/path.* exists.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path);
            if (typeof(T) == typeof(GameObject) && File.Exists(file + ".json"))
            {
                JObject json = JObject.Parse(File.ReadAllText(file + ".json"));
                return new GameObject((string)json["name"], false) { template = json } as T;
            }
            if (typeof(T) == typeof(AudioClip) && Directory.Exists(Path.GetDirectoryName(file))
                && Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").Length > 0)
            {
                return new AudioClip { name = Path.GetFileName(file) } as T;
            }
            return null;
        }

        /// <summary>Builds an object tree anew from its view; every other key names a component and its values.</summary>
        internal static GameObject Build(JObject json, Transform parent)
        {
            GameObject go = new GameObject((string)json["name"]);
            go.tag = (string)json["tag"] ?? go.tag;
            go.layer = (int?)json["layer"] ?? 0;
            go.active = (bool?)json["active"] ?? true;
            go.transform.SetParent(parent);
            if (json["position"] is JObject p)
            {
                go.transform.localPosition = new Vector3((float)p["x"], (float)p["y"]);
            }
            string[] keys = { "name", "tag", "layer", "active", "position", "children" };
            foreach (JProperty prop in json.Properties().Where(prop => !keys.Contains(prop.Name)))
            {
                JsonConvert.PopulateObject(prop.Value.ToString(), go.Add(FindType(prop.Name)));
            }
            foreach (JObject child in json["children"] ?? new JArray())
            {
                Build(child, go.transform);
            }
            return go;
        }

        static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                    .SelectMany(a => a.GetTypes())
                    .First(t => t.Name == name && t.IsSubclassOf(typeof(Component)) && !t.IsAbstract);
                types[name] = t;
            }
            return t;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft writes public properties as well as public fields, unlike Unity's
        /// JsonUtility, which writes serializable fields only.
        /// </summary>
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        /// <summary>Fills the public fields of an object that no constructor made, as Unity does.</summary>
        public static T FromJson<T>(string json)
        {
            object obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            JsonConvert.PopulateObject(json, obj);
            return (T)obj;
        }
    }
}
