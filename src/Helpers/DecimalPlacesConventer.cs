/*
 * Formats numbers for display using decimal-place settings read from MainVM.currentEstimate, and
 * parses edited text back into rounded decimals. The converter parameter names the setting that
 * applies, such as Quantity or NetUnitPrice. Convert writes that count into the current thread
 * culture's NumberDecimalDigits and then formats with the 'n' specifier, which takes its precision
 * from that setting. ConvertBack rounds with MathExt.Round instead. Values that cannot be parsed
 * pass through Convert unchanged.
 */
using Oferent.Models;
using Oferent.ViewModels;

using System;
using System.Globalization;
using System.Threading;
using System.Windows.Data;

namespace Oferent.Helpers
{
    public class DecimalPlacesConventer : IValueConverter
    {
        public EstimateItem ParentEstimateItem { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                decimal? number = null;
                // Null and empty text are returned as they are, so blank cells stay blank.
                if (value == null) return value;

                var svalue = value.ToString();

                if (string.IsNullOrEmpty(svalue)) return value;

                // Parsing uses the current culture, and on failure the text is retried with '.'
                // replaced by ','. Under a culture whose decimal separator is a comma and which
                // does not accept '.', "12.5" fails the first parse and the retry reads "12,5" as
                // 12.5.
                try
                {
                    number = decimal.Parse(svalue);
                }
                catch (Exception)
                {

                }
                if (number == null)
                {

                    try
                    {
                        number = decimal.Parse(svalue.Replace('.', ','));
                    }
                    catch (Exception)
                    {

                    }
                }


                // Text that still cannot be parsed is returned unchanged rather than formatted.
                if ((number == null)) return value;
                // Each known parameter selects one decimal-places setting. A null or unknown
                // parameter falls through, and the original value is returned.
                if (parameter != null)
                {
                    switch (parameter.ToString())
                    {
                        // The NumberDecimalDigits change stays on the thread's culture and affects
                        // any later 'n' formatting on that thread.
                        case "Quantity":
                            // Example: with QuantityDecimalPlaces 2, Math.Round (halves to even)
                            // turns 1234.565 into 1234.56, and '{0:n}' gives 1,234.56 in a culture
                            // using ',' for groups.
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.QuantityDecimalPlaces;
                            return string.Format(StringFormatCreator(MainVM.currentEstimate.QuantityDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.QuantityDecimalPlaces));
                        // ExtendedNetAmount and ExtendedNetPriceDecimalPlaces both use
                        // ExtendedNetPriceDecimalPlaces.
                        case "ExtendedNetAmount":
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.ExtendedNetPriceDecimalPlaces;
                            return string.Format(StringFormatCreator(MainVM.currentEstimate.ExtendedNetPriceDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.ExtendedNetPriceDecimalPlaces));
                        case "NetBidDecimalPlaces":
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.NetBidDecimalPlaces;
                            return string.Format(StringFormatCreator(MainVM.currentEstimate.NetBidDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.NetBidDecimalPlaces));
                        case "GrossBidDecimalPlaces":
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.GrossBidDecimalPlaces;
                            return string.Format(StringFormatCreator(MainVM.currentEstimate.GrossBidDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.GrossBidDecimalPlaces));
                        case "ExtendedNetPriceDecimalPlaces":
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.ExtendedNetPriceDecimalPlaces;
                            return string.Format(StringFormatCreator(MainVM.currentEstimate.ExtendedNetPriceDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.ExtendedNetPriceDecimalPlaces));
                        // In the VAT cases a failure breaks out of the switch, so the unformatted
                        // value is returned.
                        case "VATPercentage":
                            try
                            {
                                Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.VATRateDecimalPlaces;
                                return string.Format(StringFormatCreator(MainVM.currentEstimate.VATRateDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.VATRateDecimalPlaces));
                            }
                            catch (Exception)
                            {

                            }
                            break;

                        case "VATBidDecimalPlaces":
                            try
                            {
                                Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.VATBidDecimalPlaces;
                                return string.Format(StringFormatCreator(MainVM.currentEstimate.VATBidDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.VATBidDecimalPlaces));
                            }
                            catch (Exception)
                            {

                            }
                            break;
                        case "NetUnitPrice":
                            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = MainVM.currentEstimate.NetPriceDecimalPlaces;
                            return string.Format(StringFormatCreator(MainVM.currentEstimate.NetPriceDecimalPlaces), Math.Round((decimal)number, MainVM.currentEstimate.NetPriceDecimalPlaces));
                        default:
                            break;
                    }
                }
                return value;
            }
            catch (Exception)
            {
                // Any other failure, including one while changing the culture's number format,
                // returns the value unformatted.
                return value;
            }
        }

        /// <summary>
        /// The places argument is ignored; the precision comes from the NumberDecimalDigits value
        /// set just before each call.
        /// </summary>
        private string StringFormatCreator(int places)
        {
            return "{0:n}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parses the edited text in the same two ways as Convert.
            decimal? number = null;
            if (value == null) return value;
            var svalue = value.ToString();
            try
            {
                number = decimal.Parse(svalue);
            }
            catch (Exception)
            {

            }
            if (number == null)
            {

                try
                {
                    number = decimal.Parse(svalue.Replace('.', ','));
                }
                catch (Exception)
                {

                }
            }
            // Unparseable input becomes null, except for VATPercentage, where the raw text is
            // kept.
            if (number == null)
            {
                var v = parameter.ToString();
                switch (v) {
                    case "VATPercentage":
                        return value.ToString();
                }
                return null;
            }
            // Quantity, NetUnitPrice and VATPercentage are rounded half away from zero, so 1.005
            // at 2 places becomes 1.01. Any other parameter returns the parsed number unrounded.
            switch (parameter.ToString())
            {
                case "Quantity":
                    if (number != null)
                        return MathExt.Round((decimal)number, MainVM.currentEstimate.QuantityDecimalPlaces);
                    break;
                case "NetUnitPrice":
                    if (number != null)
                        return MathExt.Round((decimal)number, MainVM.currentEstimate.NetPriceDecimalPlaces);
                    break;
                case "VATPercentage":
                    if (number != null)
                        return MathExt.Round((decimal)number, MainVM.currentEstimate.VATRateDecimalPlaces);
                    break;
                default:
                    return number;
            }
            return null;
        }
    }
}
