using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Globalization;
using Oferent.ViewModels;
using Oferent.Helpers;

namespace Oferent.Models
{
    /// <summary>
    /// A leaf row in the estimate tree. While ParentEstimate is null, as during XML load, setters
    /// skip rounding, rule checks and timestamp updates.
    /// </summary>
    public class EstimateItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Unique ESTIMATE ITEM identifier 
        /// </summary>
        public string EstimateItemId { get; set; }

        /// <summary>
        /// Index of the item in the detail element list.
        /// List started
        /// from 1 and has been increased by 1.
        /// </summary>
        public int ItemIndex { get; set; }

        /// <summary>
        /// Identification number of an OFFER ESTIMATE DETAIL ELEMENT made
        /// by designer.
        /// Dual numbering system is used (ItemNo = 1, ItemNo = 1.1, ItemNo = 1.2,
        /// ItemNo
        /// = 1.3, ItemNo = 1.3.1 etc.) separately for works and materials (materials
        /// specification.
        /// </summary>
        public string ItemID { get; set; }

        /// <summary>
        /// Identification number of a OFFER ESTIMATE DETAIL ELEMENT
        /// from the next
        /// sequence independent od olders ( ItemNo = 1, 2, 3, 4, 5 etc.) separately
        /// for works and materials (materials specification).
        /// </summary>
        public string ItemNo { get; set; }

        /// <summary>
        /// Rozpiska dla wszystkich towarów i usług, które mają numery rozpisek.
        /// Uwaga: Rozpiska nie jest PRZEDMIAREM ROBÓT
        /// </summary>
        public string SpecificationNo { get; set; }

        /// <summary>
        /// Basic description of the work or service or building material
        /// or
        /// other
        /// </summary>
        public string Description { get; set; }        

        /// <summary>
        /// Uzupełniający opis branży (technologii robót, profilu budowlanego).
        /// To pole dodane jest dla uniknięcia spotkań na budowie i wyjaśnienia
        /// czego
        /// dotyczy dany element, projektant w pełni odpowiada za kompletność
        /// podanych
        /// informacji.
        /// </summary>
        public string SupplementalDescription { get; set; }

        /// <summary>
        /// A flag that the
        /// element
        /// has to
        /// have the supplemental description.
        /// Contractor has not to fill this field in that case
        /// </summary>
        public bool RequireSupplementalDescriptionFlag { get; set; }

        /// <summary>
        /// Usage unit symbolber and description
        /// </summary>
        public string Units { get; set; }

        private decimal? vATPercentage;

        private string vATString;

        /// <summary>
        /// A precentage VAT
        /// </summary>
        public decimal? VATPercentage 
        {
            get
            {
                return vATPercentage;
            }
            set
            {
                 if(ParentEstimate != null)
                 {                    
                    // A negative or missing rate is stored as null, so the item becomes invalid
                    // through IsValid.
                    if (value < 0 || !value.HasValue)
                    {
                        vATPercentage = null;
                    }
                    else
                    {
                        // Rounded with banker's rounding to VATRateDecimalPlaces, e.g. 22.5 at
                        // zero places becomes 22.
                        vATPercentage = Math.Round(value ?? decimal.Zero, ParentEstimate.VATRateDecimalPlaces);
                    }

                    // The tree is recalculated on every parented change, including a change to
                    // null.
                    MainVM.RecalculateUpTree(this);
                 }
                 else
                 {
                     // Loaded values are kept exactly as they are.
                     vATPercentage = value;
                 }              
            }
        }

        /// <summary>
        /// A precentage VAT string, not null
        /// </summary>
        [Required(ErrorMessage = "Required")]
        public string VATString 
        {
            get
            {
                if (vATString == null)
                {
                    // The text is derived lazily from the percentage, using the current culture
                    // format.
                    if (VATPercentage != null)
                    {
                        vATString = VATPercentage.ToString();
                    }                    
                }                                        
                
                return vATString;
            }
            set
            {
                 if (string.IsNullOrEmpty(value))
                 {
                     vATString = "";
                     // Routing through the property setter also triggers a recalculation when the
                     // item is parented.
                     VATPercentage = null;
                
                     return;
                 }

                vATString = value;

                if(ParentEstimate != null)
                {
                    decimal? vatPercent = null;
                    NumberStyles noGroups = NumberStyles.Number & ~NumberStyles.AllowThousands;

                    try
                    {
                        // Parsed with the current culture first, without group separators. If that
                        // fails, commas and dots are swapped so that "23.5" and "23,5" both work on
                        // either culture.
                        vatPercent = decimal.Parse(value, noGroups);
                    }
                    catch (Exception) { }

                    if (vatPercent == null)
                    {
                        try
                        {
                            vatPercent = decimal.Parse(value.Replace('.', ','), noGroups);
                        }
                        catch (Exception) { }
                    }
                    if (vatPercent == null)
                    {
                        try
                        {
                            vatPercent = decimal.Parse(value.Replace(',', '.'), noGroups);
                        }
                        catch (Exception) { }
                    }

                    if (vatPercent != null)
                    {
                        VATPercentage = vatPercent;
                    }
                    else
                    {
                        VATPercentage = null;
                    }

                    // The text is replaced with the normalized number. Unparseable input becomes
                    // an empty string through the null percentage.
                    vATString = VATPercentage.ToString();

                    ReCalculateEstimate();

                    if (ParentEstimate.LastBidModficationEnabled)
                    {
                        ParentEstimate.LastBidModification = DateTime.Now;
                    }
                }

                NotifyPropertyChanged("VATString");
            }
        }        

        /// <summary>
        /// Quantity
        /// </summary>
        public decimal Quantity { get; set; }

        private decimal? netUnitPrice;
        /// <summary>
        /// A net unit price
        /// </summary>
        [Required(ErrorMessage = "Required")]
        public decimal? NetUnitPrice 
        {
            get
            {
                return netUnitPrice;
            }
            set
            {
                if(ParentEstimate != null && value != null)
                {
                    // Both checks raise an exception from the setter, so WPF binding validation
                    // shows the message. The price is cleared first.
                    if (value == 0 && ParentEstimate.AllowZeroPrice == false)
                    {
                        NetUnitValidationException(Localization.OferentLocalization.AllowZeroPriceError);
                    }

                    if (value < 0 && ParentEstimate.AllowNegativePrices == false)
                    {
                        NetUnitValidationException(Localization.OferentLocalization.AllowNegativePriceError);
                    }

                    // Rounded with banker's rounding, e.g. 1.005 becomes 1.00 at two places.
                    netUnitPrice = Math.Round(value.Value, ParentEstimate.NetPriceDecimalPlaces);

                    ReCalculateEstimate();

                    if (ParentEstimate.LastBidModficationEnabled)
                    {
                        ParentEstimate.LastBidModification = DateTime.Now;
                    }
                }
                else
                {
                    netUnitPrice = value;
                    // A null price or a load-time set still fires recalculation. RecalculateUpTree
                    // is assumed to accept an unparented item.
                    ReCalculateEstimate();
                }

                NotifyPropertyChanged("NetUnitPrice");
            }
        }

        /// <summary>
        /// Throws a net unit validation exception
        /// </summary>
        /// <param name="message">Message to contain in exception</param>
        void NetUnitValidationException(string message)
        {
            // The price is cleared and totals recalculated before the throw, so a rejected value
            // never stays in the totals.
            netUnitPrice = null;

            ReCalculateEstimate();

            throw new ValidationException(message);
        }

        private bool isEnabled = true;

        /// <summary>
        /// Is item eanbled?
        /// </summary>
        public bool IsEnabled 
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;

                NotifyPropertyChanged("IsEnabled");
                
            }
        }

        /// <summary>
        /// Recalculate net amount
        /// </summary>
        void ReCalculateEstimate()
        {
            NotifyPropertyChanged("ExtendedNetAmount");
            MainVM.RecalculateUpTree(this);
        }
     
        private decimal extendedNetAmount;

        /// <summary>
        /// An extended net amount
        /// </summary>
        public decimal ExtendedNetAmount
        {
            get
            {
                // Computed again on every read. The getter can clear an invalid NetUnitPrice as a
                // side effect, which raises further change events.
                CalculateExtendedNetAmount();

                return extendedNetAmount;
            }
            set
            {
                extendedNetAmount = value;

                NotifyPropertyChanged("ExtendedNetAmount");
            }
        }

        [XmlIgnore]
        bool isSelected;

        /// <summary>
        /// Is the item currently selected
        /// </summary>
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

        /// <summary>
        /// Is valid determined by netunit, vat and gros pricing validator
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                // Null price or null VAT means the item is incomplete.
                return NetUnitPrice != null && VATPercentage != null;
            }
        }

        /// <summary>
        /// Parent estimate object
        /// </summary>
        [XmlIgnore]
        public Estimate ParentEstimate { get; set; }

        /// <summary>
        /// Parent section object
        /// </summary>
        [XmlIgnore]
        public EstimateSection ParentSection { get; set; }

        /// <summary>
        /// Complete description combined from basic and supplemental description
        /// </summary>
        [XmlIgnore]
        public string CompleteDescription
        {
            get
            {
                return Description + (string.IsNullOrEmpty(SupplementalDescription) ? "" : " - " + SupplementalDescription);
            }
        }

        /// <summary>
        /// Item name
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get
            {
                return this.ItemID;
            }
        }
       
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nottifes property has been changed. Useful only by direct binding
        /// </summary>
        /// <param name="propertyName">Property name</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public EstimateItem()
        {
        }

        /// <summary>
        /// Calculate extende net amount.
        /// </summary>
        public void CalculateExtendedNetAmount()
        {
            // Unpriced or unparented items count as zero in the sums.
            extendedNetAmount = decimal.Zero;

            if (NetUnitPrice != null && ParentEstimate != null)
            {
                // Re-checks the price rules in case they changed after the price was entered.
                // Setting null here avoids the throwing path.
                if (NetUnitPrice.Value == decimal.Zero && ParentEstimate.AllowZeroPrice == false)
                {
                    NetUnitPrice = null;
                    return;
                }

                if (NetUnitPrice.Value < decimal.Zero && ParentEstimate.AllowNegativePrices == false)
                {
                    NetUnitPrice = null;
                    return;
                }

                // Unlike the totals, this uses away-from-zero rounding, e.g. 3 × 0.835 = 2.505,
                // which becomes 2.51. It uses NetPriceDecimalPlaces, not
                // ExtendedNetPriceDecimalPlaces.
                this.extendedNetAmount = MathExt.Round(Quantity * NetUnitPrice.Value, ParentEstimate.NetPriceDecimalPlaces, Helpers.MidpointRounding.AwayFromZero);
            }
        }
    }
}
