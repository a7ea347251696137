/*
 * Checks that a random queue draws from a half-open range and refills itself, and that the log
 * counts every call while only the error call opens the debug window in the editor.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class UtilityTests
	{
		[Fact]
		public void RandQueueHandsOutValuesInRangeAndRefillsWhenEmpty()
		{
			var q = new RandQueue();
			q.CreateRand(3, 6, 50);
			Assert.Equal(50, q.GetCount());
			var values = Enumerable.Range(0, 120).Select(_ => q.GetRandValue()).ToList();
			Assert.All(values, v => Assert.InRange(v, 3, 5));
			Assert.Equal(new[] { 3, 4, 5 }, values.Distinct().OrderBy(v => v));
			// Three batches of 50 cover the 120 draws, leaving 30.
			Assert.Equal(30, q.GetCount());
			// CreateRand 없이: the defaults, 0 to 99.
			Assert.InRange(new RandQueue().GetRandValue(), 0, 99);
		}

		[Fact]
		public void ClayLogCountsEveryListAndOpensTheErrorWindowInTheEditor()
		{
			new GameRun(RuntimePlatform.WindowsEditor, false);
			ClayLog log = ClayLog.Inst;
			log.Log("first", 1);
			log.Log1("second");
			Assert.False(log.bDebugWnd);
			log.Log_Error("broken");
			Assert.Equal(3, log.count);
			Assert.True(log.bDebugWnd);
		}
	}
}
