using Oferent.Models;
using Oferent.ViewModels;
using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// Asks for one VAT rate and writes it into every item of the estimate.
    /// </summary>
    public partial class TaxInputDialog : Window
    {
        /// <summary>
        /// The estimate whose items get the rate; set by the caller.
        /// </summary>
        public Estimate estimate;

        public TaxInputDialog()
        {
            InitializeComponent();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            InputTaxVM vm = (InputTaxVM)DataContext;
            foreach (EstimateSection section in estimate.EstimateSections)
            {
                SetTax(section, vm.InputText);
            }
            vm.Ok.Execute(null);
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            ((InputTaxVM)DataContext).Cancel.Execute(null);
            Close();
        }

        /// <summary>
        /// Sets the rate in the section's items and in those of its nested sections.
        /// </summary>
        private static void SetTax(EstimateSection section, string tax)
        {
            foreach (EstimateItem item in section.EstimateItems)
            {
                item.VATString = tax;
            }
            foreach (EstimateSection s in section.EstimateSections)
            {
                SetTax(s, tax);
            }
        }
    }
}
