using Oferent.ViewModels;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Oferent.Models
{
    /// <summary>
    /// The list of offers that an agency's server sends.
    /// </summary>
    public class UrlOfferList
    {
        public List<Offer> Offers { get; set; }

        public class Offer
        {
            /// <summary>
            /// Offer identifier, put into the agency's offer address
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// Offer name
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Backward ref to main view model, which loads the chosen offer
            /// </summary>
            [XmlIgnore]
            public MainVM MainVM { get; set; }
        }
    }
}
