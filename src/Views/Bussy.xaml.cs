/*
 * Code-behind for a UserControl that only loads its XAML content.
 */
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class Bussy : UserControl
    {
        public Bussy()
        {
            InitializeComponent();
        }
    }
}
