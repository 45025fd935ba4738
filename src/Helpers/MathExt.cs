/*
 * Decimal rounding helpers whose default mode rounds halves away from zero; ToEven is passed to
 * decimal.Round.
 */
using System;

namespace Oferent.Helpers
{
    public static class MathExt
    {
        public static decimal Round(decimal d, int decimals)
        {
            return Round(d, decimals, MidpointRounding.AwayFromZero);
        }

        public static decimal Round(decimal d, MidpointRounding mode)
        {
            return Round(d, 0, mode);
        }

        public static decimal Round(decimal d, int decimals, MidpointRounding mode)
        {
            if (mode == MidpointRounding.ToEven)
                return decimal.Round(d, decimals);

            // Scales the value, adds half with its sign and truncates. 2.345 at 2 places gives
            // 234.5 + 0.5 = 235, then 2.35; -2.345 gives -2.35.
            var x = Convert.ToDecimal(Math.Pow(10, decimals));
            var sign = Math.Sign(d);
            var result = decimal.Truncate((d * x) + (0.5m * sign)) / x;
            return result;
        }
    }
}
