/*
 * Checks MathExt.Round's midpoint handling: away from zero by default, to the even neighbour when
 * ToEven is passed, with or without a digit count.
 */
using Oferent.Helpers;
using Xunit;

namespace Oferent.Tests
{
    public class MathExtTests
    {
        [Fact]
        public void RoundsMidpointsAwayFromZeroByDefault()
        {
            Assert.Equal(2.35m, MathExt.Round(2.345m, 2));
            Assert.Equal(2.34m, MathExt.Round(2.344m, 2));
            // At zero digits, 2.5 becomes 3 and not the even 2.
            Assert.Equal(3m, MathExt.Round(2.5m, 0));
        }

        [Fact]
        public void RoundsNegativeMidpointsAwayFromZero()
        {
            Assert.Equal(-2.35m, MathExt.Round(-2.345m, 2));
            Assert.Equal(-2.34m, MathExt.Round(-2.344m, 2));
            Assert.Equal(0m, MathExt.Round(0m, 2));
        }

        [Fact]
        public void ToEvenRoundsMidpointsToTheEvenNeighbour()
        {
            Assert.Equal(2.34m, MathExt.Round(2.345m, 2, MidpointRounding.ToEven));
            // Without a digit count the value rounds to a whole number: 2.5 to 2 and 3.5 to 4.
            Assert.Equal(2m, MathExt.Round(2.5m, MidpointRounding.ToEven));
            Assert.Equal(4m, MathExt.Round(3.5m, MidpointRounding.ToEven));
        }
    }
}
