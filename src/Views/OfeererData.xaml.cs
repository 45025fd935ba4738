using Oferent.ViewModels;
using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// Edits the bidder's company data of MainVM; SaveOffererData stores it and closes the window.
    /// </summary>
    public partial class OfeererData : Window
    {
        public OfeererData()
        {
            InitializeComponent();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            ((MainVM)DataContext).CancelOffererData();
            Close();
        }
    }
}
