// Stand-in for the Unity engine (not Unity itself): its values, settings, input, storage, audio and
// rendering types, plain, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return (float) Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		/// <summary>The share t, clamped to 0..1, of the way from a to b.</summary>
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	/// <summary>Only keeps Euler angles: nothing here turns by a rotation.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public enum Space { World, Self }

	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static int CeilToInt (float f) { return (int) Math.Ceiling(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState (int seed) { random = new System.Random(seed); }

		/// <summary>The upper bound is left out.</summary>
		public static int Range (int min, int max) { return max > min ? random.Next(min, max) : min; }

		/// <summary>
		/// Unlike Unity, whose float Range can return max, this stub uses NextDouble, which stays
		/// below 1, so max itself never comes back.
		/// </summary>
		public static float Range (float min, float max) { return min + (float) random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	/// <summary>The screen's one touch: a press or release by the start is seen for one frame.</summary>
	public static class Input
	{
		static bool pressing, releasing, down, up;

		public static void Press (bool value)
		{
			pressing = value;
			releasing = !value;
		}

		internal static void NextFrame ()
		{
			down = pressing;
			up = releasing;
			pressing = releasing = false;
		}

		/// <summary>
		/// The button number is ignored and every button reads the one touch, whereas Unity tells
		/// its mouse buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return down; }
		public static bool GetMouseButtonUp (int button) { return up; }
	}

	/// <summary>Kept in a small text file, one key=value a line, written on each set.</summary>
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, string> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}

		public static string GetString (string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt (string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static void SetInt (string key, int value) { SetString(key, "" + value); }

		public static void SetString (string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>This machine's memory in MB; there is no graphics card, so no graphics memory.</summary>
	public static class SystemInfo
	{
		/// <summary>
		/// These are plain fields here, so tests can set the memory sizes; in Unity both are
		/// read-only properties that report the device.
		/// </summary>
		public static int systemMemorySize = (int) (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static int graphicsMemorySize = 0;
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel (int index) { level = index; }
		public static int GetQualityLevel () { return level; }
	}

	public static class Application
	{
		public static void OpenURL (string url) { Console.WriteLine("Application: opened " + url); }
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		/// <summary>
		/// This only prints the clip's name; unlike Unity, no sound plays and volume has no effect.
		/// </summary>
		public void Play () { Console.WriteLine("Sound: playing " + clip.name); }
		public void PlayOneShot (AudioClip clip) { Console.WriteLine("Sound: " + clip.name); }
	}

	public class Material : Object
	{
		public Color color;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;

		/// <summary>
		/// This returns the shared material itself, whereas Unity's material getter makes a copy
		/// for this renderer, so here a change reaches every renderer that shares it.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;

		public void SetPosition (int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition (int index) { return positions[index]; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}
