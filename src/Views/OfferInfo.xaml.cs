/*
 * Code-behind for a UserControl that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class OfferInfo : UserControl
    {
        public OfferInfo()
        {
            InitializeComponent();
        }
    }
}
