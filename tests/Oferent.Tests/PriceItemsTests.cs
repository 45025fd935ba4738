using Oferent.Models;
using Oferent.ViewModels;
using System.Globalization;
using Xunit;

namespace Oferent.Tests
{
    /// <summary>
    /// Prices and VAT rates set on the items of a loaded offer, as the section editor's grid sets
    /// them: every change runs MainVM.RecalculateUpTree. The offer is joined as SetEstimate and
    /// SetOwners join it.
    /// </summary>
    public class PriceItemsTests
    {
        static Estimate Offer(out EstimateItem first, out EstimateItem second)
        {
            var estimate = new Estimate
            {
                NetPriceDecimalPlaces = 2,
                VATRateDecimalPlaces = 2,
                NetBidDecimalPlaces = 1,
                VATBidDecimalPlaces = 2,
                GrossBidDecimalPlaces = 2
            };
            var section = new EstimateSection { ParentEstimate = estimate };
            estimate.EstimateSections.Add(section);
            first = new EstimateItem { Quantity = 1m, ParentEstimate = estimate, ParentSection = section };
            second = new EstimateItem { Quantity = 3m, ParentEstimate = estimate, ParentSection = section };
            section.EstimateItems.Add(first);
            section.EstimateItems.Add(second);
            MainVM.currentEstimate = estimate;
            return estimate;
        }

        [Fact]
        public void PricesAndVatRatesMakeTheBidTotals()
        {
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            var estimate = Offer(out var first, out var second);

            // A price entered before the item has a VAT rate.
            first.NetUnitPrice = 10.04m;
            Assert.False(estimate.IsValid);

            first.VATString = "23";
            second.VATString = "8";
            second.NetUnitPrice = 0.835m;

            Assert.Equal(2.52m, second.ExtendedNetAmount);
            Assert.Equal(12.56m, estimate.EstimateSections[0].SectionSum);
            // The net bid has its own decimal places, like the VAT and gross bids.
            Assert.Equal(12.6m, estimate.NetBidTotal);
            Assert.Equal(2.51m, estimate.VATBidTotal);
            Assert.Equal(15.11m, estimate.GrossBidTotal);
            Assert.True(estimate.IsValid);
        }

        [Fact]
        public void VatRateTakesACommaOrADotOnEitherCulture()
        {
            Offer(out var item, out _);

            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            item.VATString = "23,5";
            Assert.Equal(23.5m, item.VATPercentage);

            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            item.VATString = "8.5";
            Assert.Equal(8.5m, item.VATPercentage);
            Assert.Equal("8,5", item.VATString);
        }
    }
}
