/*
 * Code-behind for a UserControl that does nothing beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class StartEditor : UserControl
    {
        public StartEditor()
        {
            InitializeComponent();
        }
    }
}
