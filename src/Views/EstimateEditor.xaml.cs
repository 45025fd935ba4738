/*
 * Code-behind for a UserControl that only builds its XAML content.
 */
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class EstimateEditor : UserControl
    {
        public EstimateEditor()
        {
            InitializeComponent();
        }
    }
}
