/*
 * Code-behind for a UserControl whose layout comes entirely from XAML.
 */
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class EstimateSectionEditor : UserControl
    {
        public EstimateSectionEditor()
        {
            InitializeComponent();
        }
    }
}
