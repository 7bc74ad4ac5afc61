// Stand-in for Unity's sound, animation, particles and colours: the speakers print clip names, nothing is drawn (Unity can't be had here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A named blank placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays clips: the speakers' stand-in writes each clip's name to the console.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("sound: " + clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>
    /// Keeps the animation parameters; nothing is drawn.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    /// <summary>
    /// A particle effect that shows nothing.
    /// </summary>
    public class ParticleSystem : Component
    {
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    /// <summary>
    /// Colours along 0..1, linear between its keys.
    /// </summary>
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(new Color(1f, 1f, 1f), 0f) };

        public Color Evaluate(float time)
        {
            GradientColorKey[] keys = colorKeys.OrderBy(k => k.time).ToArray();
            GradientColorKey low = keys.LastOrDefault(k => k.time <= time, keys[0]);
            GradientColorKey high = keys.FirstOrDefault(k => k.time >= time, keys[keys.Length - 1]);
            float t = high.time > low.time ? (time - low.time) / (high.time - low.time) : 0f;
            return new Color(
                low.color.r + (high.color.r - low.color.r) * t,
                low.color.g + (high.color.g - low.color.g) * t,
                low.color.b + (high.color.b - low.color.b) * t,
                low.color.a + (high.color.a - low.color.a) * t);
        }
    }
}
