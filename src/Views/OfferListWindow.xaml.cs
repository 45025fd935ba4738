using Oferent.Models;
using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// The offers of an agency; the chosen one is loaded through its MainVM.
    /// </summary>
    public partial class OfferListWindow : Window
    {
        public OfferListWindow()
        {
            InitializeComponent();
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            UrlOfferList.Offer offer = Offers.SelectedItem as UrlOfferList.Offer;
            if (offer == null)
                return;
            offer.MainVM.LoadOfferFromUrl(offer.Id);
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
