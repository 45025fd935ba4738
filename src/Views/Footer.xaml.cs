/*
 * Code-behind for a UserControl that only runs InitializeComponent on construction.
 */
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class Footer : UserControl
    {
        public Footer()
        {
            InitializeComponent();
        }
    }
}
