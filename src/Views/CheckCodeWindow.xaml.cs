using System.Windows;

namespace Oferent.Views
{
    /// <summary>
    /// Shows how the check code was computed (debug).
    /// </summary>
    public partial class CheckCodeWindow : Window
    {
        public CheckCodeWindow()
        {
            InitializeComponent();
        }
    }
}
