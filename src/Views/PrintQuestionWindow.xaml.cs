using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// Offers to generate the final offer or to save a draft, each a PDF to print.
    /// </summary>
    public partial class PrintQuestionWindow : Window
    {
        public PrintQuestionWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
