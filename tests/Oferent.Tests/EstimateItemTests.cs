/*
 * Checks an EstimateItem with no parent: VATString follows VATPercentage, IsValid needs both a net
 * price and a VAT rate, and its extended net amount stays zero.
 */
using Oferent.Models;
using Xunit;

namespace Oferent.Tests
{
    /// <summary>
    /// An item with no parent estimate, as XmlSerializer builds it while a file loads.
    /// </summary>
    public class EstimateItemTests
    {
        [Fact]
        public void VatStringIsDerivedFromTheVatPercentage()
        {
            var item = new EstimateItem { VATPercentage = 23m };

            Assert.Equal(23m.ToString(), item.VATString);
        }

        [Fact]
        public void VatStringStaysEmptyWithoutAVatPercentage()
        {
            var item = new EstimateItem();

            // With no percentage the text is null, and setting an empty string keeps the
            // percentage null rather than failing.
            Assert.Null(item.VATString);

            item.VATString = "";
            Assert.Equal("", item.VATString);
            Assert.Null(item.VATPercentage);
        }

        [Fact]
        public void IsValidNeedsBothThePriceAndTheVat()
        {
            var item = new EstimateItem();
            Assert.False(item.IsValid);

            item.NetUnitPrice = 12.5m;
            Assert.False(item.IsValid);

            item.VATPercentage = 8m;
            Assert.True(item.IsValid);

            item.NetUnitPrice = null;
            Assert.False(item.IsValid);
        }

        [Fact]
        public void AnItemWithNoParentCountsAsZeroInTheSums()
        {
            var item = new EstimateItem { Quantity = 10m, NetUnitPrice = 3m };

            // Ten at 3 would be 30, but with no parent estimate the amount reads as 0.
            Assert.Equal(0m, item.ExtendedNetAmount);
        }
    }
}
