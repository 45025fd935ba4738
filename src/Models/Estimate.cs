using Oferent.Helpers;
using Oferent.Localization;
using Oferent.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace Oferent.Models
{
    /// <summary>
    /// Contains information about offer head
    /// </summary>
    public class Estimate : Notyfication
    {
        private DateTime lastBidModification;

        /// <summary>
        /// Estimate identifier
        /// </summary>
        public string EstimateId { get; set; }

        #region Header

        /// <summary>
        /// Agency owner
        /// </summary>
        public string Agency { get; set; }

        /// <summary>
        /// Project identifier
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Project description
        /// </summary>
        public string ProjectDescription { get; set; }

        /// <summary>
        /// Description of locality order
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Description of type of work
        /// </summary>
        public string WorkType { get; set; }

        /// <summary>
        /// Is the order has a clearing character, i.e. should contain elements
        /// with value less than zero.
        /// </summary>
        public bool Settlement { get; set; }

        /// <summary>
        /// Description of type of project
        /// </summary>
        public string ProjectType { get; set; }

        /// <summary>
        /// Description of organization unit
        /// Implementating the order
        /// </summary>
        public string OrganizationalUnit { get; set; }

        /// <summary>
        /// Project manager name
        /// </summary>
        public string ProjectManager { get; set; }

        /// <summary>
        /// Description of office
        /// preparing the order
        /// </summary>
        public string ManagingOffice { get; set; }

        /// <summary>
        /// Description of date order creation
        /// </summary>
        public DateTime PreparationDate { get; set; }

        /// <summary>
        /// Description of date when
        /// order has sended to economists (date when order has been
        /// accepted in approval process).
        /// YYYY-MM-DD
        /// </summary>
        public string DateAdvertised { get; set; }

        /// <summary>
        /// Hour, minute and second of the last order modification
        /// </summary>
        public DateTime LastModification { get; set; }

        /// <summary>
        /// Bids due time
        /// </summary>
        public DateTime BidsDueTime { get; set; }

        /// <summary>
        /// Awarding entity
        /// </summary>
        public string AwardingEntity { get; set; }

        /// <summary>
        /// Awarding division
        /// </summary>
        public string AwardingDivision { get; set; }

        /// <summary>
        /// Description of order identification number
        /// </summary>
        public string LettingNumber { get; set; }

        /// <summary>
        /// Location of opening bids
        /// </summary>
        public string LettingLocation { get; set; }

        /// <summary>
        /// Description of letting type parameter
        /// </summary>
        public string LettingType { get; set; }

        /// <summary>
        /// Description of date of opening bids
        /// </summary>
        public DateTime LettingDate { get; set; }

        /// <summary>
        /// Built from the local clock on every read, so it shows the time of viewing or printing
        /// rather than any stored date. It has no setter, so the XML serializer leaves it out of
        /// the saved file.
        /// </summary>
        public string CompilationDate 
        {   
            get 
            {
                // Date and time are formatted with the current culture, so the text differs
                // between machines with different regional settings.
                return System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString();
            }
        }       

        /// <summary>
        /// Description of currency
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Description of currency code
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Number of addendum
        /// </summary>
        public int AppliedAddendumCount { get; set; }

        /// <summary>
        /// Estimate checksum
        /// </summary>
        public string CheckCode { get; set; }

        #endregion

        #region Rules and workspace

        /// <summary>
        /// Defined the least allowable value of expedite verifier
        /// </summary>
        public decimal MinimalExpediteVer { get; set; }

        /// <summary>
        /// Defined the biggest allowable value of expedite verifier
        /// </summary>
        public decimal MaximalExpediteVer { get; set; }

        /// <summary>
        /// Defines the level of quantity rounding
        /// </summary>
        public int QuantityRoundingLevel { get; set; }

        /// <summary>
        /// Defines decimal places count of quantity
        /// </summary>
        public int QuantityDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of usage rate
        /// </summary>
        public int UsageRateDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of percentage
        /// </summary>
        public int PercentDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of net price
        /// </summary>
        public int NetPriceDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of VAT
        /// </summary>
        public int VATRateDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of extended net price
        /// </summary>
        public int ExtendedNetPriceDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of net bid
        /// </summary>
        public int NetBidDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of VAT bid
        /// </summary>
        public int VATBidDecimalPlaces { get; set; }

        /// <summary>
        /// Number of places after decimal point of gross bid
        /// </summary>
        public int GrossBidDecimalPlaces { get; set; }

        /// <summary>
        /// Allow negative net price?
        /// </summary>
        public bool AllowNegativePrices { get; set; }

        /// <summary>
        /// Allow net price to be zero?
        /// </summary>
        public bool AllowZeroPrice { get; set; }

        #endregion

        #region Contractor identification

        /// <summary>
        /// Contractor identifier
        /// </summary>
        public string AppiaBidderID { get; set; }

        /// <summary>
        /// Company name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// First line of address
        /// </summary>
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Second line of address
        /// </summary>
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Postal code
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// City
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Acompany phone
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// Company fax
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Company email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Contact person
        /// </summary>
        public string ContactPerson { get; set; }

        /// <summary>
        /// Company bank account
        /// </summary>
        public string BankAccountNumber { get; set; }

        /// <summary>
        /// Company NIP
        /// </summary>
        public string NipNumber { get; set; }

        /// <summary>
        /// Object address
        /// </summary>
        public string ObjectAddress { get; set; }

        /// <summary>
        /// CPV codes
        /// </summary>
        public string CPVCodes { get; set; }

        #endregion

        #region Bid summary

        /// <summary>
        /// Bid end date and time
        /// </summary>
        public DateTime LastBidModification
        {
            get
            {
                return lastBidModification;
            }
            set
            {
                // Round-trips the value through short date and time strings to drop seconds and
                // fractions, e.g. 14:05:37.812 is stored as 14:05:00. The parse uses the current
                // culture, the same one used to format.
                lastBidModification = DateTime.Parse(value.ToShortDateString() + " " + value.ToShortTimeString());

                // Any change to this time marks the offer as edited in the main view model. The
                // view model is absent during XML load, so deserializing does not set the flag.
                if (MainVM != null)
                {
                    MainVM.IsOfferEdited = true;
                }
            }     
        }

        private decimal netBidTotal;

        /// <summary>
        /// Net bid
        /// </summary>
        public decimal NetBidTotal 
        {
            get
            {
                return netBidTotal;
            }
            set
            {
                // Rounded with NetBidDecimalPlaces. Math.Round on decimal uses banker's rounding,
                // e.g. 2.345 becomes 2.34 at two places.
                netBidTotal = Math.Round(value, NetBidDecimalPlaces);

                NotifyPropertyChanged("NetBidTotal");
                // SectionSum only mirrors NetBidTotal, so bindings to it must be told whenever the
                // net total changes.
                NotifyPropertyChanged("SectionSum");
            }
        }

        private decimal vATBidTotal;

        /// <summary>
        /// VAT bid   
        /// </summary>
        public decimal VATBidTotal
        {
            get
            {
                return vATBidTotal;
            }
            set
            {
                // Banker's rounding applies here too, e.g. 10.125 becomes 10.12 at two places,
                // while item amounts use away-from-zero rounding.
                vATBidTotal = Math.Round(value, VATBidDecimalPlaces);
                NotifyPropertyChanged("VATBidTotal");
            }
        }

        private decimal grossBidTotal;

        /// <summary>
        /// Gross bid
        /// </summary>
        public decimal GrossBidTotal
        {
            get
            {
                return grossBidTotal;
            }
            set
            {
                grossBidTotal = Math.Round(value, GrossBidDecimalPlaces);
                NotifyPropertyChanged("GrossBidTotal");
            }
        }

        /// <summary>
        /// Flag signed if contractor complete offer form
        /// </summary>
        public int BidComplete { get; set; }

        /// <summary>
        /// Offer form checksum
        /// </summary>
        public string CRC { get; set; }

        /// <summary>
        /// Cpv codes
        /// </summary>
        public string CPV { get; set; }

        #endregion

        /// <summary>
        /// The field is private, so the XML serializer skips it anyway. VAT breakdowns are rebuilt
        /// after load rather than saved.
        /// </summary>
        [XmlIgnore]
        List<MainVM.VatData> vats = new List<MainVM.VatData>();

        public Estimate()
        {
            // Starts with an empty list so that Items and SectionWithSum can enumerate before any
            // section is added. Deserialization may replace the collection.
            EstimateSections = new ObservableCollection<EstimateSection>();
        }

        /// <summary>
        /// Serializes current estimate to xml
        /// </summary>
        /// <returns>Serialized object as array of bytes</returns>
        public byte[] toXML()
        {
            // The whole estimate is built in memory. Properties marked XmlIgnore, such as the
            // parent and view model links, are left out, which avoids cycles in the object graph.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(Estimate));

            // The serializer writes public read/write properties, so get-only computed properties
            // are not saved.
            formatter.Serialize(memoryStream, this);
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Sections list
        /// </summary>
        public ObservableCollection<EstimateSection> EstimateSections { get; set; }

        /// <summary>
        /// Parent estimate
        /// </summary>
        [XmlIgnore]
        public Estimate ParentEstimate { get { return this; } }

        [XmlIgnore]
        bool isValid;

        /// <summary>
        /// Is estimate valid?, i.e. has no any validator errors
        /// </summary>
        [XmlIgnore]
        public bool IsValid 
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
                NotifyPropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// Section sum of estimate, similar to NetBidTotal
        /// </summary>
        [XmlIgnore]
        public decimal SectionSum 
        {
            get
            {
                return NetBidTotal;
            }
        }

        /// <summary>
        /// Joined awarding entity and awarding division
        /// </summary>
        [XmlIgnore]
        public string Awarding
        {
            get 
            {
                string awarding = AwardingEntity;

                if(!string.IsNullOrEmpty(AwardingEntity) && !string.IsNullOrEmpty(AwardingDivision))
                {
                    awarding += " - ";
                }

                if(!string.IsNullOrEmpty(AwardingDivision))
                {
                    awarding += AwardingDivision;
                }

                return awarding;
            }
            // The setter is empty on purpose, so two-way bindings accept edits without changing
            // the entity or division.
            set
            {

            }
        }

        /// <summary>
        /// Name of estimate
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get
            {
                return OferentLocalization.OfferForm;
            }
        }

        /// <summary>
        /// If no display sum
        /// </summary>
        [XmlIgnore]
        public System.Windows.Visibility NodeSumVisibility
        {
            get
            {
                return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Returns a new collection on every read, holding only the top-level sections, for tree
        /// binding. Adding to it changes nothing in the estimate.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<object> Items 
        {
            get
            {
                ObservableCollection<object> temp = new ObservableCollection<object>();

                foreach(var item in EstimateSections)
                {
                    temp.Add(item);
                }

                return temp;
            }
        }

        /// <summary>
        /// List of vats defined in current estimate (main section)
        /// </summary>
        [XmlIgnore]
        public List<MainVM.VatData> Vats
        {
            get
            {
                return vats;
            }
            set
            {
                vats = value;
                NotifyPropertyChanged("Vats");
                // VatsSorted is computed from vats, so it has to be re-announced whenever the list
                // is replaced.
                NotifyPropertyChanged("VatsSorted");
            }
        }

        /// <summary>
        /// List of sorted vats by decimal and vat value. Vats descibing sums are excluded here
        /// </summary>
        [XmlIgnore]
        public List<MainVM.VatData> VatsSorted
        {
            get
            {
                // Sum rows and unnamed rows are dropped. Decimal rates come before non-decimal
                // ones, ordered by value and then by text.
                return vats
                    .Where(x => x.IsSum == false)
                    .OrderByDescending(x => x.IsDecimal)
                    .ThenBy(x => x.VatDecimal)
                    .ThenBy(x => x.VatString)
                    .Where(x => x.VatName != null && x.VatName.Length > 0)
                    .ToList();
                    
            }
        }

        /// <summary>
        /// List of sorted vats by decimal and vat value, with vat consisting sum. Vats descibing sums are excluded, but sum is added
        /// </summary>
        [XmlIgnore]
        public List<MainVM.VatData> VatsSortedWithSum
        {
            get
            {
                List<MainVM.VatData> temp = vats
                   .Where(x => x.IsSum == false)
                   .OrderByDescending(x => x.IsDecimal)
                   .ThenBy(x => x.VatDecimal)
                   .ThenBy(x => x.VatString)
                   .Where(x => x.VatName != null && x.VatName.Length > 0)
                   .ToList();

                // VatsTotal may be null when no row has IsSum set, and the list then ends with a
                // null entry.
                temp.Add(VatsTotal);

                return temp;
            }
        }

        /// <summary>
        /// Total vat
        /// </summary>
        [XmlIgnore]
        public MainVM.VatData VatsTotal
        {
            get
            {
                return vats.FirstOrDefault(x => x.IsSum);
            }
        }                

        /// <summary>
        /// List of estimate sections with sums
        /// </summary>
        [XmlIgnore]
        public List<MainVM.SectionData> SectionWithSum
        {
            get
            {
                List<MainVM.SectionData> sectionsWithSum = new List<MainVM.SectionData>();

                foreach(var item in EstimateSections)
                {
                    sectionsWithSum.Add(new MainVM.SectionData
                        {
                            Name = item.SectionName,
                            Description = item.Description,
                            NetSum = item.SectionSum
                        });
                }

                // Row order in the summary is: sections, then the net total, then one row per VAT
                // rate, then the gross total.
                sectionsWithSum.Add(new MainVM.SectionData
                        {
                            Name = OferentLocalization.NetBidTotal,
                            NetSum = NetBidTotal,
                            IsSum = true
                        });

                foreach(var item in VatsSorted)
                {
                    sectionsWithSum.Add(new MainVM.SectionData
                        {
                            Name = OferentLocalization.VatTax,
                            Description = item.VatString,
                            NetSum = item.VatSum
                        });
                }

                sectionsWithSum.Add(new MainVM.SectionData
                        {
                            Name = OferentLocalization.TotalGross,
                            NetSum = GrossBidTotal,
                            IsSum = true
                        });

                return sectionsWithSum;
            }
        }

        [XmlIgnore]
        int sectionsCount;

        /// <summary>
        /// Number of sections 
        /// </summary>
        [XmlIgnore]
        public int SectionsCount 
        {
            get
            {
                return sectionsCount;
            }
            set
            {
                sectionsCount = value;
                NotifyPropertyChanged("SectionsCount");
            }
        }

        /// <summary>
        /// Offer form header, structured as awarding entity - awarding ddivision
        /// </summary>
        [XmlIgnore]
        public string OfferHeader
        {
            get
            {
                string header = "";

                // This variable is computed but never read, so the header is only the entity and
                // division joined by " - ".
                int longiestValueLength = 0;

                if (!string.IsNullOrEmpty(AwardingEntity))
                {
                    header += AwardingEntity;
                }

                if (header.Length > longiestValueLength)
                {
                    longiestValueLength = header.Length;
                }

                if (!string.IsNullOrEmpty(AwardingDivision))
                {
                    // When only a division is set, the header starts with " - ".
                    header += " - " + AwardingDivision;
                }

                return header;
            }
        }

        [XmlIgnore]
        bool isSelected;

        [XmlIgnore]
        public bool IsSelected 
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        [XmlIgnore]
        int elementCount;

        /// <summary>
        /// Number of sections
        /// </summary>
        [XmlIgnore]
        public int ElementCount
        {
            get
            {
                return elementCount;
            }
            set
            {
                elementCount = value;
                NotifyPropertyChanged("ElementCount");
            }
        }

        /// <summary>
        /// Backward ref to main view model
        /// </summary>
        [XmlIgnore]
        public MainVM MainVM { get; set; }

        [XmlIgnore]
        public bool LastBidModficationEnabled = false;

        public string GetCompilationDate()
        {
            return System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString();
        }
    }
}
