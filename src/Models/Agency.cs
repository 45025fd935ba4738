namespace Oferent.Models
{
    /// <summary>
    /// The addresses of an awarding agency's offer service, as its server sends them.
    /// </summary>
    public class Agency
    {
        /// <summary>
        /// Address of the agency's list of offers
        /// </summary>
        public string GetOffers { get; set; }

        /// <summary>
        /// Address of one offer, with {0} for the offer id
        /// </summary>
        public string GetOffer { get; set; }
    }
}
