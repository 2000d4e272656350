// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: the members the
// game's scripts call, and the host side of the engine (the scene table, loading a scene, wiring
// the Inspector's fields, and running frames on game time).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}

	public class Component : Object
	{
	}

	public class GameObject : Object
	{
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>An active object of the loaded scene with that name, else null.</summary>
		public static GameObject Find(string name)
		{
			return Engine.Objects.Find(o => o.activeSelf && o.name == name);
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopRoutines(this);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No clip has sound here, so nothing is ever playing.</summary>
	public class AudioSource : Component
	{
		public bool isPlaying { get { return false; } }

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class Animator : Component
	{
		public bool enabled;
	}

	public static class Resources
	{
		/// <summary>No art or sound ships, so, as in Unity for a name with no asset, nothing is found.</summary>
		public static T Load<T>(string path) where T : Object
		{
			return null;
		}
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "band-messenger");

		/// <summary>The user's folder for saves, made when first asked for; the host or a test may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}
	}

	/// <summary>The device's vibrator: it only counts.</summary>
	public static class Handheld
	{
		public static int Vibrations;

		public static void Vibrate()
		{
			Vibrations++;
		}
	}

	public class WaitForSeconds
	{
		public readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public struct Color
	{
		public static Color black { get { return new Color(); } }
	}

	/// <summary>One component of a scene in the host's table: its object's name, its type, and values the scene sets.</summary>
	public class SceneEntry
	{
		public readonly string Name;
		public readonly Type Type;
		public readonly Action<MonoBehaviour> Setup;

		public SceneEntry(string name, Type type, Action<MonoBehaviour> setup = null)
		{
			Name = name;
			Type = type;
			Setup = setup;
		}
	}

	/// <summary>The host side of the engine: the scene table, the loaded scene, and game time.</summary>
	public static class Engine
	{
		public const double Step = 1.0 / 30;
		public static readonly Dictionary<string, List<SceneEntry>> Scenes = new Dictionary<string, List<SceneEntry>>();
		public static readonly List<MonoBehaviour> Components = new List<MonoBehaviour>();
		public static string SceneName { get; private set; }
		public static double GameTime { get { return frame * Step; } }

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly Dictionary<(Type, string), Object> wired = new Dictionary<(Type, string), Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> invokes = new List<Repeat>();
		static long frame;
		static string pendingScene;

		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public long Frame;
			public double Due;
		}

		class Repeat
		{
			public MonoBehaviour Target;
			public string Method;
			public double Due;
			public double Rate;
		}

		/// <summary>Drops the old scene, makes the new one's components in the table's order, wires them, wakes each, then starts each.</summary>
		public static void LoadScene(string sceneName)
		{
			List<SceneEntry> entries;
			if (!Scenes.TryGetValue(sceneName, out entries))
			{
				Debug.Log("No scene named " + sceneName);
				return;
			}
			Objects.Clear();
			wired.Clear();
			routines.Clear();
			invokes.Clear();
			Components.Clear();
			SceneName = sceneName;
			foreach (SceneEntry entry in entries)
			{
				MonoBehaviour component = (MonoBehaviour)Activator.CreateInstance(entry.Type);
				((Object)component).name = entry.Name;
				Components.Add(component);
			}
			for (int i = 0; i < entries.Count; i++)
			{
				Wire(Components[i]);
				if (entries[i].Setup != null)
				{
					entries[i].Setup(Components[i]);
				}
			}
			foreach (MonoBehaviour component in Components.ToArray())
			{
				Call(component, "Awake");
			}
			foreach (MonoBehaviour component in Components.ToArray())
			{
				Call(component, "Start");
			}
		}

		/// <summary>Fills the public fields as Unity's scene loading fills the Inspector's.</summary>
		static void Wire(MonoBehaviour component)
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				if (type == typeof(string))
				{
					if (field.GetValue(component) == null)
					{
						field.SetValue(component, "");
					}
				}
				else if (typeof(MonoBehaviour).IsAssignableFrom(type))
				{
					field.SetValue(component, Components.Find(c => type.IsInstanceOfType(c)));
				}
				else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					Object target;
					if (!wired.TryGetValue((type, field.Name), out target))
					{
						target = type == typeof(GameObject) ? new GameObject(field.Name) : (Object)Activator.CreateInstance(type);
						target.name = field.Name;
						wired[(type, field.Name)] = target;
					}
					field.SetValue(component, target);
				}
			}
		}

		/// <summary>One frame: Update, then the routines and repeating invokes that are due, then a scene load that a script asked for.</summary>
		public static void Frame()
		{
			frame++;
			foreach (MonoBehaviour component in Components.ToArray())
			{
				Call(component, "Update");
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routines.Contains(routine) && frame >= routine.Frame && GameTime >= routine.Due - 1e-6)
				{
					Advance(routine);
				}
			}
			foreach (Repeat repeat in invokes.ToArray())
			{
				if (GameTime >= repeat.Due - 1e-6)
				{
					repeat.Due += repeat.Rate;
					Call(repeat.Target, repeat.Method);
				}
			}
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}

		public static void Run(double seconds)
		{
			for (long n = (long)Math.Round(seconds / Step); n > 0; n--)
			{
				Frame();
			}
		}

		internal static void RequestScene(string name)
		{
			pendingScene = name;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Advance(new Routine { Owner = owner, Body = body });
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			routines.RemoveAll(routine => routine.Owner == owner);
		}

		static void Advance(Routine routine)
		{
			bool more = false;
			Guard(() => more = routine.Body.MoveNext());
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
			routine.Frame = frame + 1;
			routine.Due = wait == null ? 0 : GameTime + wait.Seconds;
			if (!routines.Contains(routine))
			{
				routines.Add(routine);
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeatRate)
		{
			invokes.Add(new Repeat { Target = target, Method = method, Due = GameTime + time, Rate = repeatRate });
		}

		/// <summary>Calls a script's method by name, public or not, if it has one.</summary>
		static void Call(object target, string method)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (info != null)
			{
				Guard(() => info.Invoke(target, null));
			}
		}

		/// <summary>Runs a piece of script; an exception is written to the console and the game goes on, as Unity logs it.</summary>
		public static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.Log(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
		}
	}
}
