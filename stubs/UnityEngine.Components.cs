// Stand-in for UnityEngine's components and services that the game's scripts call: Camera, audio,
// renderers, particles, TextMesh, Animator, Input, Time, Screen, Application, Debug, PlayerPrefs,
// Physics and the inspector attributes. What a player would see or hear, and the calls that leave
// the game (an address opened, quitting), are printed as one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, A, D, S }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static Vector3 mouse;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touches.Count) throw new ArgumentException("Index out of bounds.");
			return touches[index];
		}

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// In this stub, only button 0 can ever read as pressed; Unity also reports buttons 1 and
		/// 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Time
	{
		internal static float step = 1f / 60f;
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static float deltaTime { get { return step * timeScale; } }

		internal static void Advance()
		{
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	public static class Application
	{
		internal static bool quitRequested;

		// The stand-in is the phone: an Android device that is online.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void Quit()
		{
			Console.WriteLine("quit: Application.Quit");
			quitRequested = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("url: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void LogWarning(object message) { Console.WriteLine("log: warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("log: error: " + message); }
	}

	// Kept in one file, whose path the host sets, so that a second run reads what the first saved.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;
		internal static string path;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (path != null && File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static void Save()
		{
			// With no path set, Save writes nothing, so values last only until the process ends;
			// Unity's PlayerPrefs.Save keeps them on the device.
			if (path == null) return;
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in Values)
			{
				text.Append(pair.Key).Append('\t').Append(pair.Value.Replace("\\", "\\\\").Replace("\n", "\\n")).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}
	}

	public static class Physics
	{
		// The scene has no colliders, so a ray hits nothing.
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
	}

	public static class Shader
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public static int PropertyToID(string name)
		{
			int id;
			// Ids are handed out as 1, 2, 3 in the order names are first asked for; Unity's ids
			// are other numbers, so only equality between two ids carries over.
			if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		internal readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();

		public Material(string name) { this.name = name; }

		public void SetColor(int nameID, Color value) { colors[nameID] = value; }
	}

	// A blank placeholder: the art is not here, only its name.
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		internal static readonly Material defaultMaterial = new Material("Sprites-Default");
		public bool enabled = true;
		public Material sharedMaterial = defaultMaterial;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop(bool withChildren) { isPlaying = false; }
		/// <summary>
		/// In this stub, Clear does nothing and Stop ignores withChildren; in Unity, Clear removes
		/// particles already emitted, and Stop(true) also stops child systems.
		/// </summary>
		public void Clear() { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.tag == "MainCamera" && go.activeInHierarchy && c.enabled) return c;
				}
				return null;
			}
		}

		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		/// <summary>
		/// Every camera is treated as orthographic here, so this half width and the conversions
		/// below ignore perspective, which Unity's Camera applies when orthographic is off.
		/// </summary>
		float HalfWidth { get { return orthographicSize * aspect; } }

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (viewport.x * 2 - 1) * HalfWidth, p.y + (viewport.y * 2 - 1) * orthographicSize, p.z + viewport.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 p = transform.position;
			float vx = ((world.x - p.x) / HalfWidth + 1) / 2;
			float vy = ((world.y - p.y) / orthographicSize + 1) / 2;
			return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, world.z - p.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float vx = (screen.x / Screen.width - rect.x) / rect.width;
			float vy = (screen.y / Screen.height - rect.y) / rect.height;
			return new Ray(ViewportToWorldPoint(new Vector3(vx, vy, 0)), transform.TransformDirection(Vector3.forward));
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// A source that starts playing prints its clip's name: that is what a player hears.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }

		void OnEnable()
		{
			if (playOnAwake && clip != null) Play();
		}

		public void Play() { Begin(""); }

		public void PlayDelayed(float delay) { Begin(" after " + delay.ToString("0.##", CultureInfo.InvariantCulture) + " s"); }

		void Begin(string when)
		{
			if (clip == null) return;
			isPlaying = true;
			Console.WriteLine("audio: " + clip.name + (loop ? " (loop)" : "") + when + (AudioListener.volume == 0 ? " (muted)" : ""));
		}

		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	// The clips' animation events are given by the host (the clip asset's part): SetTrigger sends
	// each (time, method) pair of that trigger to this GameObject once its time has passed.
	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, KeyValuePair<float, string>[]> clips = new Dictionary<string, KeyValuePair<float, string>[]>();
		readonly List<KeyValuePair<float, string>> due = new List<KeyValuePair<float, string>>();

		public void SetTrigger(string name)
		{
			KeyValuePair<float, string>[] events;
			if (!clips.TryGetValue(name, out events)) return;
			foreach (KeyValuePair<float, string> e in events) due.Add(new KeyValuePair<float, string>(Time.time + e.Key, e.Value));
		}

		void Update()
		{
			foreach (KeyValuePair<float, string> e in due.ToArray())
			{
				if (e.Key > Time.time) continue;
				due.Remove(e);
				gameObject.SendMessage(e.Value);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute() { }
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}

// Stairs_GPLogic has `using UnityEngine.UI;` and uses nothing from it: only the namespace is here.
namespace UnityEngine.UI
{
	internal static class NamespaceOnly { }
}
