/*
 * Tests of the chat's log and options, read as the log's non-empty lines: who speaks first when
 * the chat opens from the list or from contacts, how a reply is built from the chosen line and the
 * shared lines, and how a conversation ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTests
{
	static string[] Lines(Game game)
	{
		// Empty entries are dropped, so the newline after each message adds no line.
		return game.Get<ChatManager>().messages.text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void FromTheListTheMemberSpeaksFirstAndAnswersTheChosenOption()
	{
		using (Game game = new Game().FirstRun())
		{
			game.Do("click MessageManager.MessageClick panelOne");
			ChatManager chat = game.Get<ChatManager>();
			Assert.Equal("☆ Namjoon", chat.name.text);
			Assert.Equal(new[] { "Namjoon: i think jimin likes you lol" }, Lines(game));
			Assert.Equal(("what why do you think that?", "he does?"), (chat.optionOne.text, chat.optionTwo.text));

			game.Do("click ChatManager.OptionTwoClick");
			// Ten lines: the opening line, the user's choice, then the reply to option two
			// followed by seven lines shared by both options.
			Assert.Equal(10, Lines(game).Length);
			Assert.Equal(new[] { "Mina: he does?", "Namjoon: It's true he's always talking about you ", "Namjoon: He's always like \"mina's so pretty\"" },
				Lines(game).Skip(1).Take(3));
			Assert.Equal("Namjoon: it's okay your secret is safe with me", Lines(game).Last());
			Assert.Equal(("I don't trust you ¬_¬", "....honestly"), (chat.optionOne.text, chat.optionTwo.text));
		}
	}

	[Fact]
	public void FromContactsTheUserSpeaksFirst()
	{
		using (Game game = new Game().FirstRun())
		{
			game.Do("click ContactsManager.ClickContact Taehyung", "click ContactsManager.PressMessage");
			ChatManager chat = game.Get<ChatManager>();
			Assert.Equal(("☆ Taehyung", "hey taehyungieeee", "yooo v"), (chat.name.text, chat.optionOne.text, chat.optionTwo.text));
			Assert.Empty(Lines(game));

			game.Do("click ChatManager.OptionOneClick");
			Assert.Equal(new[] { "Mina: hey taehyungieeee", "Taehyung: OMG mina!!" }, Lines(game));
		}
	}

	[Fact]
	public void PlayedToTheEndEveryStepHasShownAndTheOptionsHide()
	{
		using (Game game = new Game().FirstRun())
		{
			game.Do("click MessageManager.MessageClick panelTwo");
			game.PlayToEnd();
			List<List<string>> convo = MessageManager.conversations["Jimin"];
			// The opening line, then for each choice the user's line and its reply less the other choice's line.
			int expected = 1 + Enumerable.Range(1, convo.Count - 1).Sum(step => step % 2 == 1 ? 1 : convo[step].Count - 1);
			Assert.Equal(expected, Lines(game).Length);
			Assert.Equal("Jimin: bye!", Lines(game).Last());
			Assert.False(game.Get<ChatManager>().options.activeSelf);

			// Leaving before the call back ends its wait.
			game.Do("click LoadHome.LoadNewScene", "wait 4");
			// Loading Home clears every routine, so CallBack never reaches its Phone Call load.
			Assert.Equal("Home", Engine.SceneName);
		}
	}
}
