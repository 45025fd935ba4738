using Oferent.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Oferent.Views
{
    public partial class TreeControll : UserControl
    {
        public TreeControll()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A node chosen in the tree becomes MainVM's SelectedNode, which shows its editor.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            MainVM vm = DataContext as MainVM;
            if (vm != null && e.NewValue != null)
                vm.SelectedNode = e.NewValue;
        }
    }
}
