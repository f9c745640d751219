// Stand-in only, not an engine API: the calls by which Play and the tests play the engine's part
// (register scene builders, load a scene, run frames, press and release, print the screen, focus).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static void RegisterScene(int index, Action builder) { Engine.sceneBuilders[index] = builder; }

        /// <summary>The project's script execution order: scripts of that type run before (negative) or after (positive) the others, in every phase.</summary>
        public static void SetExecutionOrder(Type script, int order) { Engine.executionOrder[script] = order; }

        /// <summary>Loads at once: every object is destroyed, the builder runs, then the active objects awake.</summary>
        public static void LoadScene(int index) { Engine.LoadNow(index); }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }

        public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds * 60f)); }

        /// <summary>The mouse moves to the screen point and the button goes down, for one frame.</summary>
        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.pressed = Input.pressedThisFrame = true;
            Engine.Frame();
            Input.pressedThisFrame = false;
        }

        /// <summary>The button comes up, for one frame.</summary>
        public static void Release()
        {
            Input.pressed = false;
            Input.releasedThisFrame = true;
            Engine.Frame();
            Input.releasedThisFrame = false;
        }

        /// <summary>OnApplicationFocus to every script of the scene.</summary>
        public static void SendFocus(bool hasFocus)
        {
            foreach (MonoBehaviour script in Engine.objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (!script.destroyed) Engine.Invoke(script, "OnApplicationFocus", hasFocus, true);
        }

        /// <summary>
        /// The screen, top first: a line per active object with a collider (a place to tap) with what
        /// its subtree shows, then a line per other visible thing.
        /// </summary>
        public static string Look()
        {
            Camera cam = Camera.main;
            if (cam == null) return "(no camera)";
            var lines = new List<(Vector3 at, string text)>();
            foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
            {
                if (go.GetComponent<Collider>() != null)
                {
                    var parts = new List<string>();
                    Shown(go, parts, true);
                    lines.Add((cam.WorldToScreenPoint(go.transform.position), go.name + ": " + string.Join(" ", parts)));
                }
                else if (!UnderCollider(go))
                {
                    foreach (Component c in go.components)
                    {
                        string shown = Describe(c);
                        if (shown != null) lines.Add((cam.WorldToScreenPoint(go.transform.position), go.name + ": " + shown));
                    }
                }
            }
            return string.Join("\n", lines.OrderByDescending(l => Math.Round(l.at.y)).ThenBy(l => l.at.x)
                .Select(l => string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0}) {2}", l.at.x, l.at.y, l.text)));
        }

        static bool UnderCollider(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Collider>() != null) return true;
            return false;
        }

        static void Shown(GameObject go, List<string> parts, bool root)
        {
            if (!go.activeSelf || (!root && go.GetComponent<Collider>() != null)) return;
            foreach (Component c in go.components)
            {
                string shown = Describe(c);
                if (shown != null) parts.Add(shown);
            }
            foreach (Transform child in go.transform.children) Shown(child.gameObject, parts, false);
        }

        static string Describe(Component c)
        {
            switch (c)
            {
                case SpriteRenderer r when r.enabled && r.sprite != null: return r.sprite.name + Tint(r.color);
                case Image i when i.enabled && i.color.a > 0: return (i.sprite != null ? i.sprite.name : "image") + Tint(i.color);
                case Text t when t.enabled && !string.IsNullOrEmpty(t.text): return "\"" + t.text + "\"";
                case TextMesh m when !string.IsNullOrEmpty(m.text): return "\"" + m.text + "\"";
                default: return null;
            }
        }

        static string Tint(Color c)
        {
            string tint = new Color(c.r, c.g, c.b) == Color.white ? string.Empty
                : string.Format("#{0:x2}{1:x2}{2:x2}", Byte(c.r), Byte(c.g), Byte(c.b));
            if (Mathf.Abs(c.a - 1f) > 0.005f) tint += string.Format(CultureInfo.InvariantCulture, "@{0:0.00}", c.a);
            return tint;
        }

        static int Byte(float channel) { return Mathf.Clamp(Mathf.RoundToInt(channel * 255f), 0, 255); }
    }
}
