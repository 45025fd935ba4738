/*
 * Holds the bidder's company details for editing in a bound view, and checks them with
 * data-annotation validation. Most setters store the value and then raise a change notice through
 * the inherited NotifyPropertyChanged, so bound controls refresh. The Required attributes take
 * their error texts from OferentLocalization resources by name. IsValidObject runs the validator
 * over the whole object and leaves the failures in ErrorResults for the caller to read. NIPIsValid
 * has no getter: setting it swaps the brush in NIPBackgroung, and that setter raises its own
 * notice.
 */
using Oferent.Helpers;
using Oferent.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using System.Xml.Serialization;

namespace Oferent.Models
{
    /// <summary>
    /// Fax, Email, ContactPerson and BankAccountNumber are auto-properties, so they raise no change
    /// notice and bound views do not see programmatic changes to them.
    /// </summary>
    public class OffererDataModel : Notyfication
    {
        /// <summary>
        /// Contain a result of the last valisation
        /// </summary>
        [XmlIgnore]
        public ICollection<ValidationResult> ErrorResults;

        /// <summary>
        /// A comapny name
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(OferentLocalization),
            ErrorMessageResourceName = "RequiredCompanyName")]
        public string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                companyName = value;
                // The string passed must match the property name exactly, or views bound to
                // CompanyName will not refresh.
                NotifyPropertyChanged("CompanyName");
            }
        }

        /// <summary>
        /// Company NIP
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(OferentLocalization),
            ErrorMessageResourceName = "RequiredNIP")]
        public string NIP
        {
            get
            {
                return nip;
            }
            set
            {
                nip = value;
                NotifyPropertyChanged("NIP");
            }
        }

        /// <summary>
        /// Write-only flag: it records nothing itself and only picks the colour shown behind the
        /// NIP field.
        /// </summary>
        [XmlIgnore]
        public bool NIPIsValid
        {
            set
            {
                if (value)
                {
                    // Each set builds a new brush and assigns it through NIPBackgroung, so the
                    // view is notified even when the flag is set to the same value twice.
                    NIPBackgroung = new SolidColorBrush(Colors.Green);
                }
                else
                {
                    NIPBackgroung = new SolidColorBrush(Colors.Red);
                }
            }
        }

        /// <summary>
        /// Describes the back ground color 
        /// </summary>
        [XmlIgnore]
        public Brush NIPBackgroung {
            get
            {
                return nIPBackgroung;
            }
            set
            {
                nIPBackgroung = value;
                // Needed because the brush is replaced rather than changed, and the view must
                // rebind to the new instance.
                NotifyPropertyChanged("NIPBackgroung");
            }
        }

        /// <summary>
        /// First Address line
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(OferentLocalization),
            ErrorMessageResourceName = "RequiredAddress")]
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
                NotifyPropertyChanged("Address");
            }
        }

        /// <summary>
        /// City
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(OferentLocalization),
        ErrorMessageResourceName = "RequiredCity")]
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
                NotifyPropertyChanged("City");
            }
        }

        /// <summary>
        /// Postal code
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(OferentLocalization),
        ErrorMessageResourceName = "RequiredPostalCode")]
        public string PostalCode
        {
            get
            {
                return postalCode;
            }
            set
            {
                postalCode = value;
                NotifyPropertyChanged("PostalCode");
            }
        }

        /// <summary>
        /// Country
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(OferentLocalization),
        ErrorMessageResourceName = "RequiredCountry")]
        public string Country 
        {
            get
            {
                return country;
            }
            set
            {
                country = value;
                NotifyPropertyChanged("Country");
            }
        }

        /// <summary>
        /// Country code
        /// </summary>
        public string CountryCode
        {
            get
            {
                return countryCode;
            }
            set
            {
                countryCode = value;
                NotifyPropertyChanged("CountryCode");
            }
        }

        /// <summary>
        /// A tellephone number
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(OferentLocalization),
        ErrorMessageResourceName = "RequiredTelephone")]
        public string Telephone
        {
            get
            {
                return telephone;
            }
            set
            {
                telephone = value;
                NotifyPropertyChanged("Telephone");
            }
        }

        /// <summary>
        /// A fax
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// A email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// A contact person
        /// </summary>
        public string ContactPerson { get; set; }

        /// <summary>
        /// A bank account number
        /// </summary>
        public string BankAccountNumber { get; set; }

        /// <summary>
        /// Fields start as empty strings rather than null. Required rejects empty strings by
        /// default, so a new instance fails IsValidObject until every required field is filled in.
        /// </summary>
        private string companyName = "";
        private string nip = "";
        /// <summary>
        /// Transparent until NIPIsValid is first set, so the field shows no verdict before a check
        /// has run.
        /// </summary>
        private Brush nIPBackgroung = new SolidColorBrush(Colors.Transparent);
        private string address = "";
        private string city = "";
        private string postalCode = "";
        private string country = "";
        private string countryCode = "";
        private string telephone = "";

        /// <summary>
        /// Checks if an object contains valid data. Run valiator.
        /// </summary>
        /// <returns>True if data is correct</returns>
        public bool IsValidObject()
        {
            // A fresh collection on each call keeps failures from an earlier run out of the
            // result.
            ErrorResults = new Collection<ValidationResult>();
            // Passing true checks every validation attribute, not only Required. Any result left
            // in ErrorResults also counts as a failure. For example, an empty City adds its
            // RequiredCity message and the method returns false.
            return Validator.TryValidateObject(this, new ValidationContext(this, null, null), ErrorResults, true) && ErrorResults.Count == 0;
        }
    }
}
