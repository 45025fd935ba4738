using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// The main window; MainVM.Owner sets its DataContext.
    /// </summary>
    public partial class MainPage : Window
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
