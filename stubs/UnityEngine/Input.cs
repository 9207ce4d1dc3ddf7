// Stand-in for the Unity engine, written for this project: keyboard and mouse input, set by the
// example and the tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Escape, Mouse0, Mouse1
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Stand-in only: the key is held from now until Release.</summary>
        public static void Press(KeyCode key) => held.Add(key);
        /// <summary>Stand-in only.</summary>
        public static void Release(KeyCode key) => held.Remove(key);
        /// <summary>Stand-in only: "Mouse X", "Mouse Y" or "Mouse ScrollWheel".</summary>
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        /// <summary>Stand-in only: a key by name, as Unity's GetKey("a") takes it.</summary>
        public static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(Key(name));
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetKeyUp(string name) => GetKeyUp(Key(name));
        public static bool GetMouseButton(int button) => GetKey(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1);
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0;

        internal static void EndFrame()
        {
            before.Clear();
            before.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear();
            before.Clear();
            axes.Clear();
        }
    }
}
