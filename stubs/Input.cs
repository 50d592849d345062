// Stand-in for the engine's (Unity's) input: keys, buttons and axes set by the host, with Down and
// Up true in the one frame after a change, and the OnMouse messages sent to the nearest collider
// under the mouse through any camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, LeftShift, F1, F2, F3, F4 }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), previous = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static GameObject over, pressed;

        public static Vector3 mousePosition { get; private set; } = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        /// <summary>The left mouse button is the buttons LeftClick and Fire1; Jump is the space key.</summary>
        static string Key(string name)
        {
            name = name.ToLowerInvariant();
            return name == "leftclick" || name == "fire1" ? "mouse" : name == "jump" ? "space" : name;
        }

        // ---- host side ----
        public static void SetKey(string name, bool isDown)
        {
            if (isDown) held.Add(Key(name)); else held.Remove(Key(name));
        }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void MoveMouse(float x, float y) { mousePosition = new Vector3(x, y, 0); }

        internal static void BeginFrame()
        {
            down = new HashSet<string>(held.Except(previous));
            up = new HashSet<string>(previous.Except(held));
            previous = new HashSet<string>(held);
        }

        internal static void ResetMouseTarget() { over = pressed = null; }

        /// <summary>The nearest collider under the mouse, through any camera.</summary>
        internal static GameObject UnderMouse()
        {
            RaycastHit best = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Camera c in Camera.allCameras)
            {
                foreach (RaycastHit hit in Physics.Cast(c.ScreenPointToRay(mousePosition).origin, c.transform.forward, float.PositiveInfinity, -1, 0))
                    if (hit.distance < best.distance) best = hit;
            }
            return best.collider == null ? null : best.collider.gameObject;
        }

        internal static void SendMouseMessages()
        {
            GameObject target = UnderMouse();
            if (target != over && over != null) Engine.SendToObject(over, "OnMouseExit");
            over = target;
            if (target != null) Engine.SendToObject(target, "OnMouseOver");
            if (down.Contains("mouse") && target != null) { pressed = target; Engine.SendToObject(target, "OnMouseDown"); }
            if (up.Contains("mouse") && pressed != null) { Engine.SendToObject(pressed, "OnMouseUp"); pressed = null; }
        }

        // ---- what the project calls ----
        public static bool GetKey(KeyCode key) { return held.Contains(Key(key.ToString())); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(Key(key.ToString())); }
        public static bool GetButton(string name) { return held.Contains(Key(name)); }
        public static bool GetButtonDown(string name) { return down.Contains(Key(name)); }
        public static bool GetButtonUp(string name) { return up.Contains(Key(name)); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static float GetAxisRaw(string name) { return Math.Sign(GetAxis(name)); }
    }
}
