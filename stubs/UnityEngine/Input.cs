// Stand-in for Unity's Input and KeyCode: the host says which keys are held (Unity can't be had here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        E,
        Space,
        LeftShift,
        Escape,
        Mouse0
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static void SetKeys(params KeyCode[] keys)           //Host: the keys held from the next frame on
        {
            down = new HashSet<KeyCode>(keys.Except(held));
            held = new HashSet<KeyCode>(keys);
        }

        internal static void EndFrame()
        {
            down.Clear();                                           //Down only in the frame the key goes down
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axisName switch
            {
                "Horizontal" => Axis(KeyCode.D, KeyCode.A),
                "Vertical" => Axis(KeyCode.W, KeyCode.S),
                _ => throw new ArgumentException("Input Axis " + axisName + " is not set up")
            };
        }

        private static float Axis(KeyCode positive, KeyCode negative)
        {
            return (GetKey(positive) ? 1f : 0f) - (GetKey(negative) ? 1f : 0f);
        }
    }
}
