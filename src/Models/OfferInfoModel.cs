/*
 * Holds an offer's estimate and raises change notifications when Estimate or IsSelected is set,
 * while XML serialization skips the selection, display name and visibility.
 */
using Oferent.Helpers;
using Oferent.Localization;
using System.Xml.Serialization;

namespace Oferent.Models
{
    public class OfferInfoModel : Notyfication
    {
        private Estimate estimate;
        public Estimate Estimate
        {
            get => estimate;
            set
            {
                estimate = value;
                NotifyPropertyChanged(nameof(Estimate));
            }
        }
        [XmlIgnore]
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                // The value is stored before notifying, so listeners reading IsSelected see the
                // new value.
                isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }
        /// <summary>
        /// Not serialized, so a deserialized instance starts selected through the initializer on
        /// isSelected.
        /// </summary>
        [XmlIgnore]
        public string Name => OferentLocalization.OfferInfo;
        [XmlIgnore]
        public System.Windows.Visibility NodeSumVisibility => System.Windows.Visibility.Collapsed;
        private bool isSelected = true;
    }
}
