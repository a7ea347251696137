using System.Linq;
using Xunit;

namespace Game.Tests
{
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
			Assert.Equal(30, q.GetCount());
		}
	}
}
