using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// Asks before the final offer is generated and shows the bidder's data that goes into it.
    /// </summary>
    public partial class GenerateWindow : Window
    {
        public GenerateWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
