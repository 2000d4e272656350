/*
 * Drives the game through a Game harness that loads its Unity scenes, replays scripted commands
 * ("click", "type", "wait") and exposes the save, then checks the home, message, contacts,
 * ringtone and shop screens. Most tests begin with FirstRun, which leaves a named player who has
 * already picked a bias, and then use Edit to move saved times or counts. They then assert on UI
 * text, panel visibility, pending notifications and the saved data. Each test runs inside a using
 * block around its own Game.
 */
using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class HomeTests
{
	[Fact]
	public void FirstRunAsksForNameAndBiasThenBringsTheIntroConversations()
	{
		using (Game game = new Game())
		{
			HomeManager home = game.Get<HomeManager>();
			Assert.True(home.enterName.activeSelf && home.darkMsg.activeSelf);
			// Entering a name hides the name prompt. Picking a bias and waiting five seconds then
			// clears the dark overlay and brings the two intro conversations.
			game.Do("type HomeManager.userNameInput Mina", "click HomeManager.EnterName");
			Assert.False(home.enterName.activeSelf);
			game.Do("click HomeManager.BiasClick Jimin", "wait 5");

			MessageManager messages = game.Get<MessageManager>();
			Assert.False(home.darkMsg.activeSelf);
			Assert.Equal("Messages (2)", messages.numberOfMessages.text);
			Assert.True(messages.panelOne.activeSelf && messages.panelTwo.activeSelf);
			Assert.Equal(("Namjoon (1)", "i think jimin likes you lol"), (messages.panelOneMember.text, messages.panelOneDemo.text));
			// Six notifications are queued, one for each scheduled message time checked below.
			Assert.Equal(6, NotificationManager.Pending.Count);
			Assert.Equal("NEW message from Jungkook! ♥", NotificationManager.Pending[0].Message);
			SerializeData save = game.Save();
			Assert.Equal(("Mina", "Jimin", true, true), (save.userName, save.bias, save.popUpsShown, save.introMessagesShown));
			// Each message time is read back as whole minutes after install, so the schedule runs
			// from 15 minutes to 6 hours out. Rounding absorbs the few milliseconds between
			// setting the times and reading them.
			Assert.Equal(new[] { 15, 90, 180, 240, 300, 360 }, save.messageTimes.Select(t => (int)Math.Round((t - save.appInstallTime).TotalMinutes)));
		}
	}

	[Fact]
	public void ScheduledConversationsComeWhenTheirTimeHasPassed()
	{
		using (Game game = new Game().FirstRun())
		{
			// Putting the first two times 80 and 5 minutes in the past makes both conversations
			// due. They are added ahead of the two intro ones, which gives four.
			game.Edit(s => { s.messageTimes[0] = DateTime.Now.AddMinutes(-80); s.messageTimes[1] = DateTime.Now.AddMinutes(-5); });
			Assert.Equal(new[] { "Taehyung", "Jungkook", "introConvo", "Jimin" }, game.Save().conversations);
			Assert.Equal("Messages (4)", game.Get<MessageManager>().numberOfMessages.text);

			// A day after install every conversation not yet used comes, each once.
			game.Edit(s => { s.appInstallTime = DateTime.Now.AddDays(-2); s.conversations.Clear(); });
			// The list was cleared just before, so these four are exactly the ones the old install
			// time brought.
			Assert.Equal(new[] { "Yoongi", "Hoseok", "Jin", "Namjoon" }, game.Save().conversations);
			Assert.True(game.Get<MessageManager>().panelFour.activeSelf);
		}
	}

	[Fact]
	public void EightWaitingConversationsFillTheSevenPanelsAndTheEighthComesOnceOneIsOpened()
	{
		using (Game game = new Game().FirstRun("Hoseok"))
		{
			// Console output is captured so the test can check that overflowing the panels writes
			// nothing. The finally block restores it even when an assertion fails.
			TextWriter console = Console.Out;
			StringWriter written = new StringWriter();
			Console.SetOut(written);
			try
			{
				// Moving the install time and all six message times back 400 minutes puts even the
				// last one (360) in the past. The 2 intro and 6 scheduled conversations then give
				// eight for seven panels.
				game.Edit(s => { s.appInstallTime = s.appInstallTime.AddMinutes(-400); s.messageTimes = s.messageTimes.Select(t => t.AddMinutes(-400)).ToList(); });
				game.Do("wait 7");
				MessageManager messages = game.Get<MessageManager>();
				Assert.Equal(7, messages.panelValues.Keys.Count(panel => panel.activeSelf));
				Assert.Equal("Messages (8)", messages.numberOfMessages.text);

				// The eighth conversation has no panel yet. After one panel is opened and the home
				// scene reloads, it must appear in the seventh panel, whose fourth stored value
				// holds the conversation key.
				string eighth = game.Save().conversations[7];
				game.Do("click MessageManager.MessageClick panelOne", "click LoadHome.LoadNewScene", "wait 4");
				messages = game.Get<MessageManager>();
				Assert.Equal("Messages (7)", messages.numberOfMessages.text);
				Assert.Equal(eighth, messages.panelValues[messages.panelSeven][3]);
				Assert.Equal("", written.ToString());
			}
			finally
			{
				Console.SetOut(console);
			}
		}
	}

	[Fact]
	public void AConversationClickedOnTheListOpensInTheMessageScene()
	{
		using (Game game = new Game().FirstRun())
		{
			// The first panel holds the intro conversation. Opening it switches scene, sets the
			// static current conversation and member, and drops it from the save, which leaves
			// only the bias conversation.
			game.Do("click MessageManager.MessageClick panelOne");

			Assert.Equal("Message", Engine.SceneName);
			Assert.Same(MessageManager.conversations["introConvo"], MessageManager.currentConvo);
			Assert.Equal("Namjoon", MessageManager.currentMember);
			Assert.Equal(new[] { "Jimin" }, game.Save().conversations);
		}
	}

	[Fact]
	public void AContactIsShownRenamedAndGivenAnotherPhoto()
	{
		using (Game game = new Game().FirstRun())
		{
			ContactsManager contacts = game.Get<ContactsManager>();
			game.Do("click ContactsManager.ClickContact Jimin");
			Assert.Equal(("☆ Jimin", "☆ BTS dancer/singer"), (contacts.name.text, contacts.profileInfo.text));

			// The rename updates both the contact list entry and the detail header, and it is
			// stored under the member's original key.
			game.Do("click ContactsManager.OnEditClick", "type ContactsManager.newName Chim", "click ContactsManager.OnEditEnter");
			Assert.Equal(("☆ Chim", "☆ Chim"), (contacts.jiminName.text, contacts.name.text));
			Assert.Equal("Chim", game.Save().memberNames["Jimin"]);

			// A longer name shows the character-limit warning for under two seconds and leaves the
			// stored name unchanged.
			game.Do("click ContactsManager.OnEditClick", "type ContactsManager.newName Park Jimin oppa!!!", "click ContactsManager.OnEditEnter");
			Assert.True(contacts.characterLimit.activeSelf);
			game.Do("wait 2");
			Assert.False(contacts.characterLimit.activeSelf);
			Assert.Equal("Chim", game.Save().memberNames["Jimin"]);

			// The chosen photo is saved as the member key followed by its number.
			game.Do("click ContactsManager.OnPhoto2Click");
			Assert.Equal("Jimin2", game.Save().profilePhotos["Jimin"]);
		}
	}

	[Fact]
	public void ARenamedContactsNotificationsAreRescheduledUnderTheNewName()
	{
		using (Game game = new Game().FirstRun())
		{
			game.Do("click ContactsManager.ClickContact Jungkook", "click ContactsManager.OnEditClick", "type ContactsManager.newName Kookie",
				"click ContactsManager.OnEditEnter");
			// Restart reloads from the save, so the rescheduled notifications must carry the
			// stored rename.
			game.Restart();

			Assert.Equal(6, NotificationManager.Pending.Count);
			Assert.Equal("NEW message from Kookie! ♥", NotificationManager.Pending[0].Message);
		}
	}

	[Fact]
	public void ARingtoneIsSavedOnlyOnceASongWasClicked()
	{
		using (Game game = new Game().FirstRun())
		{
			HomeManager home = game.Get<HomeManager>();
			// Selecting without first clicking a song leaves the ringtone empty and shows no
			// confirmation.
			game.Do("click HomeManager.RingtoneClick", "click RingtoneManager.Select");
			Assert.Equal("", game.Save().ringtone);
			Assert.False(home.setRingtone.activeSelf);

			game.Do("click RingtoneManager.SongClick Not Today", "click RingtoneManager.Select");
			Assert.Equal("Not Today", game.Save().ringtone);
			Assert.True(home.setRingtone.activeSelf);
			game.Do("wait 2");
			Assert.False(home.setRingtone.activeSelf);

			// Leaving the ringtone screen shows one ad. After RemoveAds the same exit shows none,
			// so the count stays one above where it started.
			int ads = Advertisement.Shown;
			game.Do("click HomeManager.RingtoneExit");
			Assert.Equal(ads + 1, Advertisement.Shown);
			Assert.False(home.ringtoneScreen.activeSelf);
			home.RemoveAds();
			game.Do("click HomeManager.RingtoneClick", "click HomeManager.RingtoneExit");
			Assert.Equal(ads + 1, Advertisement.Shown);
		}
	}

	[Fact]
	public void TheShopUnlocksTheNextConversationForThreeHearts()
	{
		using (Game game = new Game().FirstRun())
		{
			// With five hearts one unlock costs three and leaves two, which is too few for the
			// second unlock.
			game.Edit(s => s.hearts = 5);
			HomeManager home = game.Get<HomeManager>();
			game.Do("click HomeManager.OnShopClick");
			Assert.Equal(("Mina's hearts: 5", "☆ Next member: Jungkook"), (home.nameHearts.text, home.nextMember.text));
			// The next conversation is due 15 minutes after install, so the wait reads 15, or 14
			// once a little time has passed.
			Assert.Matches("^☆ Wait until conversation: 1[45] min$", home.waitTime.text);

			game.Do("click HomeManager.OnUnlockClick");
			SerializeData save = game.Save();
			Assert.Equal(2, save.hearts);
			Assert.Equal("Jungkook", save.conversations[0]);
			Assert.Contains("Jungkook", save.usedConversations);
			// Unlocking delivers the next conversation now, marks it used and cancels its
			// notification, which leaves five of the six.
			Assert.Equal(5, NotificationManager.Pending.Count);
			Assert.DoesNotContain(NotificationManager.Pending, n => n.Message.Contains("Jungkook"));
			Assert.Equal(("Mina's hearts: 2", "☆ Next member: Taehyung"), (home.nameHearts.text, home.nextMember.text));

			game.Do("click HomeManager.OnUnlockClick");
			Assert.Equal("♥  not enough hearts :(", home.notEnoughHeartsText.text);
			Assert.True(home.notEnoughHearts.activeSelf);
			game.Do("wait 2.5");
			Assert.False(home.notEnoughHearts.activeSelf);
			Assert.Equal(2, game.Save().hearts);
		}
	}

	[Fact]
	public void TheShopSaysWhenNoConversationIsAhead()
	{
		using (Game game = new Game().FirstRun())
		{
			// With every conversation marked used there is nothing to unlock, so the shop says so
			// and the hearts stay at five.
			game.Edit(s => { s.hearts = 5; s.usedConversations.AddRange(s.convos); });
			HomeManager home = game.Get<HomeManager>();
			game.Do("click HomeManager.OnShopClick", "click HomeManager.OnUnlockClick");

			Assert.Equal(("☆ No more conversations!", "♥  no more conversations!"), (home.nextMember.text, home.notEnoughHeartsText.text));
			Assert.Equal(5, game.Save().hearts);
		}
	}

	[Fact]
	public void ResetWipesTheSaveAndStartsOverAtTheNamePrompt()
	{
		using (Game game = new Game().FirstRun())
		{
			// Cancelling the reset only hides the prompt. The rename made before it is what the
			// confirmed reset must undo.
			game.Do("click ContactsManager.ClickContact Jimin", "click ContactsManager.OnEditClick", "type ContactsManager.newName Chim",
				"click ContactsManager.OnEditEnter", "click HomeManager.ResetGame", "click HomeManager.ResetGameCancel");
			Assert.False(game.Get<HomeManager>().resetGame.activeSelf);

			game.Do("click HomeManager.ResetGame", "click HomeManager.ResetGameYes");
			SerializeData save = game.Save();
			Assert.True(game.Get<HomeManager>().enterName.activeSelf);
			Assert.Empty(NotificationManager.Pending);
			// Confirming the reset clears the name, bias, flags, conversations and notifications,
			// and it restores the default contact names.
			Assert.Equal(("", "", false, false), (save.userName, save.bias, save.popUpsShown, save.introMessagesShown));
			Assert.Empty(save.conversations);
			Assert.Equal("Jimin", save.memberNames["Jimin"]);
		}
	}

	[Fact]
	public void EachScreenButtonShowsItsScreenAndHidesTheOneBefore()
	{
		using (Game game = new Game().FirstRun())
		{
			HomeManager home = game.Get<HomeManager>();
			game.Do("click HomeManager.ContatctsClick");
			Assert.True(home.contactScreen.activeSelf && !home.msgScreen.activeSelf);
			game.Do("click HomeManager.SettingsClick");
			Assert.True(home.infoScreen.activeSelf && !home.contactScreen.activeSelf);
			game.Do("click HomeManager.MessagesClick");
			Assert.True(home.msgScreen.activeSelf && !home.infoScreen.activeSelf);
		}
	}
}
