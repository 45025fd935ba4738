/*
 * Deserializes sample server answers with XmlSerializer into Agency and UrlOfferList. This checks
 * that the element names map onto the properties and that the offers keep their document order.
 */
using Oferent.Models;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Oferent.Tests
{
    /// <summary>
    /// The agency's server answers as MainVM reads them with XmlSerializer.
    /// </summary>
    public class UrlOfferListTests
    {
        [Fact]
        public void ReadsTheAgencyAddresses()
        {
            const string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Agency>"
                + "<GetOffers>http://localhost/offers?agency=A1</GetOffers><GetOffer>http://localhost/offer?id={0}</GetOffer></Agency>";

            var agency = (Agency)new XmlSerializer(typeof(Agency)).Deserialize(new StringReader(xml));

            Assert.Equal("http://localhost/offers?agency=A1", agency.GetOffers);
            // GetOffer keeps a {0} placeholder that string.Format fills with the offer id, so 7
            // gives offer?id=7.
            Assert.Equal("http://localhost/offer?id=7", string.Format(agency.GetOffer, "7"));
        }

        [Fact]
        public void ReadsEachOfferOfTheList()
        {
            const string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><UrlOfferList><Offers>"
                + "<Offer><Id>lipowa</Id><Name>Przebudowa ulicy Lipowej</Name></Offer>"
                + "<Offer><Id>most</Id><Name>Remont mostu</Name></Offer></Offers></UrlOfferList>";

            // The Offer elements fill the Offers list in document order. MainVM is XmlIgnore, so
            // it stays null here.
            var list = (UrlOfferList)new XmlSerializer(typeof(UrlOfferList)).Deserialize(new StringReader(xml));

            Assert.Equal(2, list.Offers.Count);
            Assert.Equal("most", list.Offers[1].Id);
            Assert.Equal("Przebudowa ulicy Lipowej", list.Offers[0].Name);
        }
    }
}
