using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class ComponentTests
	{
		[Fact]
		public void ClickActiveShowsAndHidesItsTarget()
		{
			var game = new GameRun();
			string shown = game.Run("add Panel ClickActive", "send Panel OnClickDeactive", "show Panel");
			Assert.Contains("target (inactive)", shown);
			shown = game.Run("send Panel OnClickActive", "show Panel");
			Assert.DoesNotContain("inactive", shown);
			Assert.Contains("  target", shown);
		}
	}
}
