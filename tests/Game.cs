using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

// The scripts keep static state across scenes, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the game on a fresh save folder, driven through the player's commands.</summary>
sealed class Game : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public Game()
	{
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
		ContactsManager.comingFromContacts = false;
		ContactsManager.nameEdited = false;
		NotificationManager.CancelAll();
		Player.Start();
	}

	/// <summary>Carries out each command; returns what the last one said.</summary>
	public string Do(params string[] commands)
	{
		string said = "";
		foreach (string command in commands)
		{
			said = Player.Command(command);
		}
		return said;
	}

	public T Get<T>() where T : MonoBehaviour
	{
		return Engine.Components.OfType<T>().First();
	}

	/// <summary>Closes the game and opens it again, as the user does.</summary>
	public void Restart()
	{
		Player.Start();
	}

	/// <summary>The save as the game reads it.</summary>
	public SerializeData Save()
	{
		SerializeData data = new SerializeData();
		data.Load();
		return data;
	}

	/// <summary>Changes the save, then restarts the game on it.</summary>
	public void Edit(Action<SerializeData> change)
	{
		SerializeData data = Save();
		change(data);
		data.Save();
		Restart();
	}

	/// <summary>A first run: the name, then the bias, then the intro messages.</summary>
	public Game FirstRun(string bias = "Jimin")
	{
		Do("type HomeManager.userNameInput Mina", "click HomeManager.EnterName", "click HomeManager.BiasClick " + bias, "wait 5");
		return this;
	}

	/// <summary>Picks option one until the chat offers no more options.</summary>
	public void PlayToEnd()
	{
		for (int step = 0; step < 20 && Get<ChatManager>().options.activeSelf; step++)
		{
			Do("click ChatManager.OptionOneClick");
		}
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}
}
