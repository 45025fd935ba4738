using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// Asks QuestionWindowVM.QuestionText; each answer closes the window and runs its command.
    /// </summary>
    public partial class QuestionWindow : Window
    {
        public QuestionWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
