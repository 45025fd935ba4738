using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// A message of one or two lines, which the caller fills in before showing it.
    /// </summary>
    public partial class InfoWindow : Window
    {
        public InfoWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
