// Stand-in for the device and the screen: the command loop that the start hands standard input
// to (wait, mouse, press, release, axis, click, load, show), and the printed screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        static readonly CultureInfo Number = CultureInfo.InvariantCulture;

        /// <summary>Runs one command a line until the input ends.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null) Execute(line);
        }

        public static void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            Engine.Output.WriteLine("> " + line);
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(words[0].Length).Trim();
            try
            {
                switch (words[0])
                {
                    case "wait": Engine.Wait(float.Parse(words[1], Number)); break;
                    case "mouse":
                        float x;
                        if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, Number, out x))
                            Input.MoveMouse(x, float.Parse(words[2], Number));
                        else MouseOver(rest);
                        break;
                    case "press": Input.SetKey(rest, true); break;
                    case "release": Input.SetKey(rest, false); break;
                    case "axis":
                        int cut = rest.LastIndexOf(' ');
                        Input.SetAxis(rest.Substring(0, cut), float.Parse(rest.Substring(cut + 1), Number));
                        break;
                    case "click": Click(rest); break;
                    case "load":
                        int index;
                        Engine.LoadLevel(int.TryParse(rest, out index) ? (object)index : rest);
                        break;
                    case "show": Show(); break;
                    default: Engine.Output.WriteLine("Unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
            {
                Engine.Output.WriteLine("Cannot read: " + line);
            }
        }

        static GameObject Named(string name)
        {
            GameObject g = GameObject.Find(name);
            if (g == null) Engine.Output.WriteLine("No active object named " + name);
            return g;
        }

        static Camera Showing(Vector3 world)
        {
            return Camera.allCameras.FirstOrDefault(c => c.Shows(world));
        }

        /// <summary>Puts the mouse over the named object, through the camera that shows it.</summary>
        public static void MouseOver(string name)
        {
            GameObject g = Named(name);
            if (g == null) return;
            Camera c = Showing(g.transform.position);
            if (c == null) { Engine.Output.WriteLine("No camera shows " + name); return; }
            Vector3 p = c.WorldToScreenPoint(g.transform.position);
            Input.MoveMouse(p.x, p.y);
        }

        /// <summary>What the GUI kit does for a press and release on the object's button.</summary>
        public static void Click(string name)
        {
            GameObject g = Named(name);
            if (g == null) return;
            UIStateToggleBtn toggle = g.GetComponent<UIStateToggleBtn>();
            if (toggle != null) toggle.ToggleState();
            UIPanelTab tab = g.GetComponent<UIPanelTab>();
            if (tab != null) tab.BringInPanel();
            foreach (Transform t in g.transform.Tree())
                if (t == g.transform || t.gameObject.GetComponent<UIButton>() == null && t.gameObject.GetComponent<UIStateToggleBtn>() == null)
                    if (t.gameObject.isActive) Engine.SendToObject(t.gameObject, "OnClick");
        }

        /// <summary>A line for each active object that something draws.</summary>
        public static void Show()
        {
            Camera main = Camera.main;
            Engine.Output.WriteLine("screen at " + Time.timeSinceLevelLoad.ToString("F2", Number) + " s in level " + Application.loadedLevelName
                + (main == null ? "" : ", main camera at " + main.transform.position + " size " + main.orthographicSize.ToString("F2", Number)));
            foreach (GameObject g in Engine.SceneObjects())
            {
                string[] parts = g.components.OfType<IDrawn>().Select(d => d.Describe()).Where(d => d != null).ToArray();
                if (parts.Length == 0) continue;
                Vector3 p = g.transform.position;
                Camera c = Showing(p);
                string screen = c == null ? "off screen" : "screen " + (Vector2)c.WorldToScreenPoint(p);
                Engine.Output.WriteLine(g.name + " " + p + " " + screen + ": " + string.Join("; ", parts));
            }
        }
    }
}
