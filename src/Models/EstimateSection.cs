using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Oferent.Models
{
    /// <summary>
    /// A node in the estimate tree. It can hold nested sections and items. The parent links are not
    /// serialized and have to be restored after load.
    /// </summary>
    public class EstimateSection : Oferent.Helpers.Notyfication
    {
        /// <summary>
        /// Estimate section unique identifier
        /// </summary>
        public string EstimateSectionId { get; set; }

        /// <summary>
        /// Estimate section name
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// Estimate section description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Net total
        /// </summary>
        public decimal SectionNetTotal { get; set; }

        /// <summary>
        /// VAT amount
        /// </summary>
        public decimal SectionVATAmount { get; set; }

        /// <summary>
        /// Gross total 
        /// </summary>
        public decimal SectionGrossTotal { get; set; }

        /// <summary>
        /// Work type
        /// </summary>
        public string WorkType { get; set; }

        public EstimateSection()
        {
            // Both collections start empty, so the visibility getters and Items never see null
            // unless deserialization sets null.
            EstimateSections = new ObservableCollection<EstimateSection>();
            EstimateItems = new ObservableCollection<EstimateItem>();
        }

        /// <summary>
        /// Estimate sections list
        /// </summary>
        public ObservableCollection<EstimateSection> EstimateSections { get; set; }
        
        /// <summary>
        /// Parent estimate item
        /// </summary>
        [XmlIgnore]
        public Estimate ParentEstimate
        {
            get;
            set;
        }

        /// <summary>
        /// Parent estimate section item
        /// </summary>
        [XmlIgnore]
        public EstimateSection ParentSection { get; set; }

        /// <summary>
        /// Estimate items list
        /// </summary>
        public ObservableCollection<EstimateItem> EstimateItems { get; set; }

        /// <summary>
        /// Is valid?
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
        /// Section name
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            // Shows Description, not SectionName.
            get
            {
                return Description;
            }
        }

        /// <summary>
        /// Is a sum visible?
        /// </summary>
        [XmlIgnore]
        public System.Windows.Visibility NodeSumVisibility
        {
            get
            {
                return System.Windows.Visibility.Visible;
            }
        }

        [XmlIgnore]
        bool isValid;

        [XmlIgnore]
        decimal sectionSum;

        /// <summary>
        /// Section sum
        /// </summary>
        [XmlIgnore]
        public decimal SectionSum
        {
            get
            {
                return sectionSum;
            }
            set
            {
                // Set from outside by the tree recalculation. It is not derived here, and
                // SectionNetTotal is not updated with it.
                sectionSum = value;
                NotifyPropertyChanged("SectionSum");
            }
        }

        [XmlIgnore]
        decimal sectionWithoutSubsectionSum;

        /// <summary>
        /// Sum of all elements in section, subsections excluded
        /// </summary>
        [XmlIgnore]
        public decimal SectionWithoutSubsectionSum 
        {
            get
            {
                return sectionWithoutSubsectionSum;
            }
            set
            {
                sectionWithoutSubsectionSum = value;
                NotifyPropertyChanged("SectionWithoutSubsectionSum");
            }
        }

        /// <summary>
        /// Returns a new collection each time, holding only subsections. Items are shown elsewhere,
        /// so the tree shows sections only.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<object> Items
        {
            get
            {
                ObservableCollection<object> temp = new ObservableCollection<object>();

                foreach (var item in EstimateSections)
                {
                    temp.Add(item);
                }
                
                return temp;
            }
        }

        [XmlIgnore]
        bool isSelected;

        /// <summary>
        /// Describes if section is selected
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
        /// Determin if section has any elements
        /// </summary>
        [XmlIgnore]
        public System.Windows.Visibility SectionHasNoElementVisible
        {
            get
            {
                // The two properties are mirror images, so an empty-section placeholder and the
                // item list can swap. They are not re-announced when items change.
                if (EstimateItems.Count > 0)
                    return System.Windows.Visibility.Collapsed;
                else
                    return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Determin if section has any elements
        /// </summary>
        [XmlIgnore]
        public System.Windows.Visibility SectionHasNoElementInVisible
        {
            get
            {
                if (EstimateItems.Count > 0)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
        }

    }
}
