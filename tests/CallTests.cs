/*
 * Tests of the phone calls, driven through the player's commands: dialling a contact, the prompt
 * before a repeat, the call back that ends a conversation from the message list, and when no call
 * comes. They check scene names, shown fields, the save, and the stub counters, and ListensTo
 * checks a call's subtitle timing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class CallTests
{
	static readonly string[] YoongiScript =
	{
		"what’s up? …you never call", "If you want, let’s go eat after we finish practice",
		"When the time is right, i want to take you out to eat formally at least once", "i kind wanna spoil you",
		"if we wait, it wont be so busy, and we can go somewhere nice", "well, do you want to? That’d be nice. since I miss you",
		"well, lets meet later… hopefully soon, maybe a day? And lets talk again.", "Until later!"
	};

	static readonly string[] JiminFirstScript =
	{
		"Ah, i really didn’t think you would pick up", "why am i suddenly calling like this… i don’t know",
		"today i found myself thinking about you a lot (♥)", "do you think about me too… i wonder",
		"last time we were together, you said Namjoon hyung is such a gentleman…", "i want you to see me this way too",
		"so i’m just… confused why i’m having these thoughts", "well…of course I have these feelings. I’ve always liked you (♥ ♥ ♥)",
		"but i don’t want you to feel burdened by this", "just… ah what am I saying", "anyways this is so random, just ignore me",
		"i guess ill talk to you later", "talk to you later… yea"
	};

	/// <summary>The first line half a second into the call, then a line for each press, then the prompt to end it.</summary>
	static void ListensTo(Game game, string[] script)
	{
		OnPhoneManager call = game.Get<OnPhoneManager>();
		// The first wait runs 9 frames plus 1, about 0.33 s, with no subtitle yet; after the
		// second, about 0.67 s in, the first line shows.
		game.Do("wait 0.3");
		Assert.Equal("", call.subtitleText.text);
		game.Do("wait 0.3");
		Assert.Equal(script[0], call.subtitleText.text);
		foreach (string line in script.Skip(1))
		{
			game.Do("click OnPhoneManager.NextAudioClip");
			Assert.Equal(line, call.subtitleText.text);
		}
		// wait 3.9 is 117 frames plus 1, about 3.93 s after the last press, and the last line must
		// still show; 4 frames later the prompt must have replaced it.
		game.Do("wait 3.9");
		Assert.Equal(script.Last(), call.subtitleText.text);
		game.Do("wait 0.1");
		Assert.Equal("Press \"End Call\" to return home", call.subtitleText.text);
	}

	[Fact]
	public void CallingFromContactsDialsThenPlaysTheMembersScript()
	{
		using (Game game = new Game().FirstRun())
		{
			// The click's argument makes Yoongi the selected button, and PressCall's own frame
			// loads the Phone Call scene.
			game.Do("click ContactsManager.ClickContact Yoongi", "click ContactsManager.PressCall");
			PhoneManager phone = game.Get<PhoneManager>();
			Assert.Equal("Yoongi", phone.name.text);
			Assert.True(phone.calling.activeSelf && phone.endCall.activeSelf);
			Assert.False(phone.incomingCall.activeSelf || phone.answer.activeSelf || phone.ignore.activeSelf);
			// 160 frames, about 5.33 s, still show the dialling screen; 7 more, about 5.57 s in
			// all, reach the call.
			game.Do("wait 5.3");
			Assert.Equal("Phone Call", Engine.SceneName);
			game.Do("wait 0.2");
			Assert.Equal("On the Phone", Engine.SceneName);

			ListensTo(game, YoongiScript);
			// Advertisement.Shown is static, so the test compares with its value before EndCall
			// rather than with zero.
			int ads = Advertisement.Shown;
			game.Do("click OnPhoneManager.EndCall");
			Assert.Equal(ads + 1, Advertisement.Shown);
			Assert.Equal("Home", Engine.SceneName);
			Assert.Equal(new[] { "Yoongi" }, game.Save().membersCalled);
		}
	}

	[Fact]
	public void ASecondCallOrMessageAsksBeforeRepeating()
	{
		using (Game game = new Game().FirstRun())
		{
			game.Do("click ContactsManager.ClickContact Yoongi", "click ContactsManager.PressCall", "click LoadHome.LoadNewScene",
				"click ContactsManager.ClickContact Yoongi", "click ContactsManager.PressCall");
			ContactsManager contacts = game.Get<ContactsManager>();
			Assert.True(contacts.memberUsedPopUp.activeSelf);
			Assert.Equal("You've already called Yoongi! Would you like to repeat the conversation?", contacts.memberUsed.text);
			game.Do("click ContactsManager.PressNo");
			Assert.False(contacts.memberUsedPopUp.activeSelf);
			// After No the contact stays chosen, so pressing Call again brings the prompt back and
			// Yes goes through.
			game.Do("click ContactsManager.PressCall", "click ContactsManager.PressYes");
			Assert.Equal(("Phone Call", "Yoongi"), (Engine.SceneName, game.Get<PhoneManager>().name.text));

			game.Do("click LoadHome.LoadNewScene", "click ContactsManager.ClickContact Yoongi", "click ContactsManager.PressMessage");
			Assert.Equal(("Message", "yoongi ~"), (Engine.SceneName, ContactsManager.currentConvo[0][0]));
			// Another member is messaged in between, so the prompt shows without Yoongi being the
			// last one messaged.
			game.Do("click LoadHome.LoadNewScene", "click ContactsManager.ClickContact Taehyung", "click ContactsManager.PressMessage",
				"click LoadHome.LoadNewScene", "click ContactsManager.ClickContact Yoongi", "click ContactsManager.PressMessage");
			Assert.Equal("You've already messaged Yoongi! Would you like to repeat the conversation?", game.Get<ContactsManager>().memberUsed.text);
			game.Do("click ContactsManager.PressYes");
			// From contacts the user speaks first, so the repeated chat opens on the user's
			// option.
			Assert.Equal(("Message", "yoongi ~"), (Engine.SceneName, game.Get<ChatManager>().optionOne.text));
		}
	}

	[Fact]
	public void AMemberCallsBackAtTheEndOfTheirConversationFromTheList()
	{
		using (Game game = new Game().FirstRun())
		{
			// Jimin is renamed Chim before the list's second panel, Jimin's conversation, is
			// opened, so the incoming call must show the new name.
			game.Do("click ContactsManager.ClickContact Jimin", "click ContactsManager.OnEditClick", "type ContactsManager.newName Chim",
				"click ContactsManager.OnEditEnter", "click MessageManager.MessageClick panelTwo");
			game.PlayToEnd();
			// CallBack waits 3 s from the last choice: 88 frames, about 2.93 s, leave the chat
			// open, and 7 more, about 3.17 s, bring the call.
			game.Do("wait 2.9");
			Assert.Equal("Message", Engine.SceneName);
			game.Do("wait 0.2");
			Assert.Equal("Phone Call", Engine.SceneName);

			PhoneManager phone = game.Get<PhoneManager>();
			Assert.Equal("Chim", phone.name.text);
			Assert.True(phone.incomingCall.activeSelf && phone.answer.activeSelf && phone.ignore.activeSelf);
			Assert.False(phone.endCall.activeSelf || phone.calling.activeSelf);
			int vibrations = Handheld.Vibrations;
			game.Do("wait 3.1");
			Assert.True(Handheld.Vibrations >= vibrations + 2);

			game.Do("click LoadOnThePhone.LoadNewScene");
			ListensTo(game, JiminFirstScript);
		}
	}

	[Fact]
	public void OnlyTheListsJiminJungkookAndTaehyungCallAndTheCallCanBeIgnored()
	{
		using (Game game = new Game().FirstRun())
		{
			game.Do("click MessageManager.MessageClick panelTwo");
			game.PlayToEnd();
			// By then Jimin has called back; clicking LoadHome in the Phone Call scene ignores the
			// call and returns Home.
			game.Do("wait 3.1", "click LoadHome.LoadNewScene");
			Assert.Equal("Home", Engine.SceneName);

			game.Do("click ContactsManager.ClickContact Jimin", "click ContactsManager.PressMessage");
			game.PlayToEnd();
			game.Do("wait 4");
			Assert.Equal("Message", Engine.SceneName);

			// Edit saves and restarts, and the test relies on Yoongi then holding the list's first
			// panel; that conversation ends with no call.
			game.Edit(s => s.conversations.Insert(0, "Yoongi"));
			game.Do("click MessageManager.MessageClick panelOne");
			game.PlayToEnd();
			Assert.False(game.Get<ChatManager>().options.activeSelf);
			game.Do("wait 4");
			Assert.Equal("Message", Engine.SceneName);
		}
	}
}
