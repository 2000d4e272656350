/*
 * Exercises SerializeData's Save and Load against files under Application.persistentDataPath. The
 * tests cover a full round trip, a file holding another type, a missing save, and a Home scene in
 * which the scheduling script starts before the others. Each test runs inside its own Game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SaveThenLoadBringsBackEveryField()
	{
		using (new Game())
		{
			// Every field gets a non-default value, so a field that Save or Load skips would fail
			// one of the comparisons below.
			SerializeData saved = new SerializeData
			{
				userName = "Mina", bias = "Jin", ringtone = "Not Today", phoneCount = 2, popUpsShown = true, introMessagesShown = true,
				appInstallTime = new DateTime(2026, 12, 1, 9, 30, 0), hearts = 7, appUpdate = true, playAds = true,
				conversations = new List<string> { "introConvo", "Jin" }, usedConversations = new List<string> { "Jimin" },
				membersCalled = new List<string> { "Yoongi" }, membersMessaged = new List<string> { "Taehyung" },
				messageTimes = new List<DateTime> { new DateTime(2026, 12, 1, 9, 45, 0) }, convos = new List<string> { "Jimin", "Hoseok" },
				memberNames = new Dictionary<string, string> { { "Jin", "Seokjin" } }, profilePhotos = new Dictionary<string, string> { { "Jin", "Jin3" } }
			};
			saved.Save();
			SerializeData loaded = new SerializeData();
			loaded.Load();

			Assert.Equal(("Mina", "Jin", "Not Today", 2, true, true), (loaded.userName, loaded.bias, loaded.ringtone, loaded.phoneCount, loaded.popUpsShown, loaded.introMessagesShown));
			Assert.Equal((saved.appInstallTime, 7, true, true), (loaded.appInstallTime, loaded.hearts, loaded.appUpdate, loaded.playAds));
			Assert.Equal(saved.conversations, loaded.conversations);
			Assert.Equal(saved.usedConversations, loaded.usedConversations);
			Assert.Equal(saved.membersCalled, loaded.membersCalled);
			Assert.Equal(saved.membersMessaged, loaded.membersMessaged);
			Assert.Equal(saved.messageTimes, loaded.messageTimes);
			Assert.Equal(saved.convos, loaded.convos);
			Assert.Equal(saved.memberNames, loaded.memberNames);
			Assert.Equal(saved.profilePhotos, loaded.profilePhotos);
		}
	}

	[Fact]
	public void ASaveHoldingAnotherTypeIsRefused()
	{
		using (new Game())
		{
			using (FileStream file = File.Create(Application.persistentDataPath + "/test.dat"))
			{
				// The file holds a serialized object of another type, so Load throws and the name
				// set beforehand is kept.
				new BinaryFormatter().Serialize(file, new Version(1, 2));
			}
			SerializeData data = new SerializeData { userName = "Mina" };

			Assert.Throws<SerializationException>(() => data.Load());
			Assert.Equal("Mina", data.userName);
		}
	}

	[Fact]
	public void WithNoSaveTheOldFileIsDeletedAndTheFieldsStay()
	{
		using (new Game())
		{
			// With no save file present, Load deletes the older playerInfo.dat and keeps the
			// values already in memory.
			File.Delete(Application.persistentDataPath + "/test.dat");
			File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", "old");
			SerializeData data = new SerializeData { userName = "Mina", hearts = 4 };
			data.Load();

			Assert.False(File.Exists(Application.persistentDataPath + "/playerInfo.dat"));
			Assert.Equal(("Mina", 4), (data.userName, data.hearts));
		}
	}

	[Fact]
	public void AStartWhereTheScheduleRunsBeforeHomeKeepsTheSave()
	{
		using (Game game = new Game().FirstRun())
		{
			SerializeData before = game.Save();
			List<SceneEntry> home = Engine.Scenes["Home"];
			// Moving ScheduleConversations to the front of the Home scene makes it start before
			// the other scripts. Reloading must still leave the name, the flags and the message
			// times as they were.
			SceneEntry schedule = home.Find(entry => entry.Type == typeof(ScheduleConversations));
			home.Remove(schedule);
			home.Insert(0, schedule);
			Engine.LoadScene("Home");

			SerializeData after = game.Save();
			Assert.Equal(("Mina", true, true), (after.userName, after.popUpsShown, after.introMessagesShown));
			Assert.Equal(before.messageTimes, after.messageTimes);
		}
	}
}
