// The host's part of the game, which Unity plays on a phone: the scene table, and a console that
// reads the player's commands from standard input, one a line, each followed by one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// Reads commands until standard input ends; the state is printed once before the first
	/// command, and afterwards only a command that returns text prints anything.
	/// </summary>
	public static void Main()
	{
		// The game's texts hold characters outside ASCII, such as the star ChatManager puts before
		// a member's name.
		Console.OutputEncoding = Encoding.UTF8;
		Start();
		Console.WriteLine(Show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Command(line);
			if (output.Length > 0)
			{
				Console.WriteLine(output);
			}
		}
	}

	/// <summary>Fills the scene table and loads the first scene, "Home".</summary>
	public static void Start()
	{
		// Each scene's components are made, woken and started in this order, so SerializeData,
		// first in every scene, runs its Awake and Start before the others.
		Engine.Scenes["Home"] = new List<SceneEntry>
		{
			Entry(typeof(SerializeData)), Entry(typeof(HomeManager)), Entry(typeof(ScheduleConversations)), Entry(typeof(MessageManager)),
			Entry(typeof(ContactsManager)), Entry(typeof(RingtoneManager)), Entry(typeof(DisplayAd))
		};
		// Both Load entries share the LoadScene type, so each gets its own object name, which is
		// what a command uses to pick that button, as in "click LoadHome.LoadNewScene".
		Engine.Scenes["Message"] = new List<SceneEntry> { Entry(typeof(SerializeData)), Entry(typeof(ChatManager)), Load("LoadHome", "Home") };
		Engine.Scenes["Phone Call"] = new List<SceneEntry>
		{
			Entry(typeof(SerializeData)), Entry(typeof(PhoneManager)), Load("LoadOnThePhone", "On the Phone"), Load("LoadHome", "Home")
		};
		Engine.Scenes["On the Phone"] = new List<SceneEntry> { Entry(typeof(SerializeData)), Entry(typeof(OnPhoneManager)), Entry(typeof(DisplayAd)) };
		Engine.LoadScene("Home");
	}

	static SceneEntry Entry(Type type)
	{
		// The object is named after its type, so commands address it as, for example,
		// HomeManager.EnterName.
		return new SceneEntry(type.Name, type);
	}

	static SceneEntry Load(string name, string destination)
	{
		return new SceneEntry(name, typeof(LoadScene), component => ((LoadScene)component).destination = destination);
	}

	/// <summary>Carries out one command and returns what it has to say.</summary>
	public static string Command(string line)
	{
		// Only the first space splits, so "click MessageManager.MessageClick panelTwo" gives the
		// command and the rest whole; a trailing carriage return from CRLF input is dropped.
		string[] words = line.TrimEnd('\r').Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		string output = "";
		double seconds;
		switch (words[0])
		{
			case "click":
			case "type":
				string[] parts = rest.Split(' ', 2);
				string member;
				MonoBehaviour component = Component(parts[0], out member);
				if (component == null)
				{
					return member;
				}
				string argument = parts.Length > 1 ? parts[1] : null;
				string error = words[0] == "click" ? Click(component, member, argument) : Type(component, member, argument ?? "");
				if (error != null)
				{
					return error;
				}
				break;
			// wait runs Math.Round(seconds / Step) frames, then the one frame every accepted
			// command ends with: "wait 0.3" is 9 frames plus 1, about 0.33 seconds, and "wait 0"
			// still runs one.
			case "wait":
				if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				{
					return "wait <seconds>";
				}
				Engine.Run(seconds);
				break;
			case "show":
				output = Show();
				break;
			case "":
				return "";
			default:
				return "No command " + words[0] + ": click <object>.<Method> [button], type <object>.<field> <text>, wait <seconds>, show";
		}
		// An empty line, an unknown command and every error return before this, so they leave game
		// time where it was; a scene that a clicked method asked for loads in this frame.
		Engine.Frame();
		return output;
	}

	/// <summary>Presses the button that calls the method; null when done, else what was wrong.</summary>
	static string Click(MonoBehaviour component, string method, string button)
	{
		if (method == "RemoveAds")
		{
			return "RemoveAds is no button: the store calls it after a purchase, and this build's store answers unpaid.";
		}
		// Only public instance methods without parameters count as buttons, and the declaring-type
		// check drops inherited ones such as StopAllCoroutines or ToString.
		MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
		if (info == null || info.DeclaringType != component.GetType())
		{
			return Name(component) + " has no button " + method;
		}
		// The argument names the pressed button: an active object of that name from the scene's
		// wiring when there is one, else a new object, which joins the scene's object list; with
		// no argument nothing is selected.
		EventSystem.current.currentSelectedGameObject = button == null ? null : GameObject.Find(button) ?? new GameObject(button);
		// An exception from the method is only logged by Guard, so the click still counts as done
		// and its frame still runs.
		Engine.Guard(() => info.Invoke(component, null));
		return null;
	}

	/// <summary>Types into a text field; null when done, else what was wrong.</summary>
	static string Type(MonoBehaviour component, string field, string text)
	{
		FieldInfo info = component.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
		if (info == null || info.FieldType != typeof(Text))
		{
			return Name(component) + " has no text field " + field;
		}
		((Text)info.GetValue(component)).text = text;
		return null;
	}

	/// <summary>The scene's component named before the dot of "object.member", and the member after it; else null, and what was wrong.</summary>
	static MonoBehaviour Component(string target, out string member)
	{
		int dot = target.IndexOf('.');
		// dot is -1 with no dot and 0 with nothing before it; both are refused.
		if (dot < 1)
		{
			member = "Name it as <object>.<member>";
			return null;
		}
		string name = target.Substring(0, dot);
		MonoBehaviour component = Engine.Components.Find(c => Name(c) == name);
		member = component != null ? target.Substring(dot + 1)
			: "No object " + name + " in the scene " + Engine.SceneName + ": " + string.Join(", ", Engine.Components.Select(Name));
		return component;
	}

	static string Name(MonoBehaviour component)
	{
		// The cast reads Object.name: ChatManager declares its own public name field, a Text,
		// which would hide the object's name.
		return ((UnityEngine.Object)component).name;
	}

	/// <summary>The scene, each component's shown objects, texts and sprites, then the notifications, ads and vibrations.</summary>
	public static string Show()
	{
		StringBuilder show = new StringBuilder("scene: " + Engine.SceneName + "\n");
		foreach (MonoBehaviour component in Engine.Components)
		{
			show.Append(Name(component) + "\n");
			List<string> active = new List<string>();
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = field.GetValue(component);
				// An active GameObject field is listed by its field name; an empty Text, an Image
				// without a sprite, an inactive object and a null field print nothing.
				if (value is GameObject && ((GameObject)value).activeSelf)
				{
					active.Add(field.Name);
				}
				else if (value is Text && ((Text)value).text != "")
				{
					// Trailing newlines are dropped and inner ones indented, so a chat log shows
					// one message per indented line under its field.
					show.Append("  " + field.Name + ": " + ((Text)value).text.TrimEnd('\n').Replace("\n", "\n    ") + "\n");
				}
				else if (value is Image && ((Image)value).sprite != null)
				{
					show.Append("  " + field.Name + ": sprite " + ((Image)value).sprite.name + "\n");
				}
			}
			if (active.Count > 0)
			{
				show.Append("  shown: " + string.Join(", ", active) + "\n");
			}
		}
		show.Append("notifications pending: " + NotificationManager.Pending.Count + "\n");
		foreach (Notification notification in NotificationManager.Pending)
		{
			show.Append("  " + notification.Due.ToString("yyyy-MM-dd HH:mm") + " " + notification.Title + " " + notification.Message + "\n");
		}
		// Both counters are static and nothing here resets them, so they count across every scene
		// since the process began.
		show.Append("ads shown: " + Advertisement.Shown + "\nvibrations: " + Handheld.Vibrations);
		return show.ToString();
	}
}
