using UnityEngine;
using Xunit;

public class FirstTests : GameTest
{
	[Fact]
	public void RunStartsFromTitle()
	{
		var g = new Game();
		g.StartRun();
		Assert.True(g.gameCont.gameBegan);
		Assert.Same(g.players[0], g.Player);
		Assert.Equal(3, DonutManager.glazed);
	}
}
