// Stand-in for the engine's player loop: object registry, Instantiate/Destroy, messages by name,
// the frame (Start, FixedUpdate, Update, destructions, scene load, time) and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameTime = 1f / 60f;
        public static float time { get; internal set; }
        /// <summary>
        /// This stub fixes deltaTime at a sixtieth of a second, however long a frame really takes;
        /// in Unity it is the measured duration of the last frame.
        /// </summary>
        public static float deltaTime { get { return frameTime; } }
        public static float unscaledDeltaTime { get { return frameTime; } }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        internal static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        static bool building;
        static int pendingScene = -1;
        static float nextFixed;

        // ---------- messages ----------

        /// <summary>The method of that name with zero or one parameter, the wanted count first; null when the script has none.</summary>
        static MethodInfo Method(Type type, string name, bool hasArg)
        {
            if (!methodCache.TryGetValue((type, name, hasArg), out MethodInfo found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                found = methodCache[(type, name, hasArg)] = list.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? list.FirstOrDefault();
            }
            return found;
        }

        /// <summary>Calls the method of that name, with zero or one argument; false when the script has none.</summary>
        internal static bool Invoke(MonoBehaviour script, string name, object arg, bool hasArg)
        {
            MethodInfo method = Method(script.GetType(), name, hasArg);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }

        internal static void SendMessage(GameObject target, string name, object arg, bool hasArg)
        {
            // With no receiver, this stub prints a warning and carries on; Unity's SendMessage by
            // default logs an error naming the missing receiver.
            if (!Deliver(target, name, arg, hasArg))
                Console.WriteLine("warning: SendMessage " + name + " has no receiver on " + target.name);
        }

        static bool Deliver(GameObject target, string name, object arg, bool hasArg)
        {
            bool received = false;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
                received |= Invoke(script, name, arg, hasArg);
            return received;
        }

        internal static void BroadcastMessage(GameObject target, string name)
        {
            if (!Broadcast(target, name))
                Console.WriteLine("warning: BroadcastMessage " + name + " has no receiver on " + target.name);
        }

        static bool Broadcast(GameObject target, string name)
        {
            bool received = Deliver(target, name, null, false);
            foreach (Transform child in target.transform.children.ToList())
                if (child.gameObject.activeSelf) received |= Broadcast(child.gameObject, name);
            return received;
        }

        /// <summary>Awake for every component of the object and its children that is active and not yet awake.</summary>
        internal static void Awaken(GameObject root)
        {
            if (building || root.destroyed || !root.activeInHierarchy) return;
            foreach (Component component in root.components.ToList())
            {
                if (component.awoken) continue;
                component.awoken = true;
                component.OnEngineAwake();
            }
            foreach (Transform child in root.transform.children.ToList())
                Awaken(child.gameObject);
        }

        // ---------- Instantiate and Destroy ----------

        internal static T Instantiate<T>(T original, Transform parent, bool placeInWorld, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            if (placeInWorld)
            {
                copy.transform.position = position;
                copy.transform.localRotation = rotation;
            }
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer, active = source.active };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                // The clone is created without running its constructor, so field initializers do
                // not run, unlike Unity's Instantiate; CopyFields then fills every field.
                var clone = (Component)RuntimeHelpers.GetUninitializedObject(component.GetType());
                clone.owner = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>Every field below Component, private ones too; references into the original hierarchy point at their copies.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // This stub copies every field, private and non-serialized ones too. Arrays are cloned
            // one level deep, while lists and other objects stay shared. Unity's Instantiate
            // copies only serialized fields and leaves the rest at their initial values.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        value = mapped;
                    else if (value is Array array)
                    {
                        var arrayCopy = (Array)array.Clone();
                        for (int i = 0; i < arrayCopy.Length; i++)
                            if (arrayCopy.GetValue(i) is Object e && map.TryGetValue(e, out Object mappedElement))
                                arrayCopy.SetValue(mappedElement, i);
                        value = arrayCopy;
                    }
                    field.SetValue(to, value);
                }
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component component && !(obj is Transform))
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
        }

        // ---------- the frame ----------

        static List<MonoBehaviour> Scripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component component in go.components)
                    if (component is MonoBehaviour script) scripts.Add(script);
            return scripts.OrderBy(s => executionOrder.TryGetValue(s.GetType(), out int order) ? order : 0).ToList();
        }

        static bool Runs(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        internal static void Frame()
        {
            List<MonoBehaviour> toStart;
            while ((toStart = Scripts().Where(s => Runs(s) && s.awoken && !s.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour script in toStart)
                {
                    if (!Runs(script) || script.started) continue;
                    script.started = true;
                    Invoke(script, "Start", null, false);
                }
            }

            while (nextFixed <= Time.time)
            {
                nextFixed += 0.02f;
                foreach (MonoBehaviour script in Scripts())
                    if (Runs(script) && script.started) Invoke(script, "FixedUpdate", null, false);
            }

            foreach (MonoBehaviour script in Scripts())
                if (Runs(script) && script.started) Invoke(script, "Update", null, false);

            foreach (var due in pendingDestroy.Where(d => d.Value <= Time.time).ToList())
            {
                pendingDestroy.Remove(due);
                DestroyNow(due.Key);
            }

            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                LoadNow(scene);
            }

            Time.time += Time.frameTime;
        }

        internal static void RequestScene(int index) { pendingScene = index; }

        internal static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            pendingDestroy.Clear();
            building = true;
            try { sceneBuilders[index](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList()) Awaken(go);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
    }
}
