using Framework.Core.Util;
using Xunit;

namespace MiroLio.Tests
{
	public class CoreTests
	{
		[Fact]
		public void CalcPercentCapsTheResult()
		{
			Assert.Equal("60%", MathUtil.CalcPercent(300, 500));
			Assert.Equal("100%", MathUtil.CalcPercent(700, 500));
		}
	}
}
