/*
 * Checks that the command player returns a message for an unknown command, object, button or text
 * field and keeps running, and that an exception from a script does not stop the commands after
 * it.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void AWrongCommandOrNameIsSaidAndThePlayerGoesOn()
	{
		using (Game game = new Game())
		{
			Assert.StartsWith("No command dance", game.Do("dance"));
			Assert.StartsWith("No object Nobody in the scene Home", game.Do("click Nobody.Wave"));
			Assert.Equal("HomeManager has no button Fly", game.Do("click HomeManager.Fly"));
			Assert.Equal("HomeManager has no text field enterName", game.Do("type HomeManager.enterName Mina"));
			// RemoveAds is a method but not a button, so the command is refused and ads stay on.
			Assert.StartsWith("RemoveAds is no button", game.Do("click HomeManager.RemoveAds"));
			Assert.True(game.Get<SerializeData>().playAds);

			// An exception from a script is written out, and the game goes on.
			game.Do("click ContactsManager.ClickContact Nobody", "type HomeManager.userNameInput Mina", "click HomeManager.EnterName");
			Assert.True(game.Get<HomeManager>().selectBias.activeSelf);
		}
	}
}
