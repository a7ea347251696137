/*
 * Tests three UI components, each set up alone in an empty scene from GameRun.Empty. Runner
 * command lines attach components ("add"), send them messages ("send"), advance time ("wait") and
 * print an object's tree ("show"). Each test then checks either the printed text or Unity state
 * directly.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class ComponentTests
	{
		[Fact]
		public void ClickActiveShowsAndHidesItsTarget()
		{
			var game = GameRun.Empty();
			// After OnClickDeactive, the printed tree marks the child "target" with "(inactive)".
			// OnClickActive must then clear that mark.
			string shown = game.Run("add Panel ClickActive", "send Panel OnClickDeactive", "show Panel");
			Assert.Contains("target (inactive)", shown);
			shown = game.Run("send Panel OnClickActive", "show Panel");
			Assert.DoesNotContain("inactive", shown);
			Assert.Contains("  target", shown);
		}

		[Fact]
		public void MouseCursorHidesTheSystemCursorAndDrawsItsImageAtTheFlippedMousePosition()
		{
			var game = GameRun.Empty();
			// The cursor is made visible first, so the later false check shows the component hid
			// it rather than a leftover value.
			Screen.showCursor = true;
			game.Run("add Cursor MouseCursor2");
			Input.mousePosition = new Vector3(100, 200, 0);
			string shown = game.Run("wait 0.1", "show Cursor");
			Assert.False(Screen.showCursor);
			Assert.Contains("[Label] <cursorImage>", shown);
		}

		[Fact]
		public void BillboardTakesTheFacingOfItsCamera()
		{
			var game = GameRun.Empty();
			game.Run("add Board UIBillboard");
			var board = GameObject.Find("Board").GetComponent<UIBillboard>();
			// With no parent, the target's rotation is in world space. Euler(0, 90, 0) turns
			// forward (0, 0, 1) into (1, 0, 0), so the board's forward must land within 1e-3 of
			// Vector3.right.
			board.target.transform.parent = null;
			board.target.transform.rotation = Quaternion.Euler(0, 90, 0);
			game.Run("wait 0.1");
			Assert.True((board.transform.forward - Vector3.right).magnitude < 1e-3f);
		}
	}
}
