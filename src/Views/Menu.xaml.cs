/*
 * Code-behind for a UserControl; all its content is declared in XAML.
 */
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class Menu : UserControl
    {
        public Menu()
        {
            InitializeComponent();
        }
    }
}
