/*
 * Code-behind for the order history window. It binds to one OrderHistoryViewModel, created on
 * first use and kept in EquitySipPluginStores, and a double-click copies the selected row into
 * OrdInfo, doing nothing when no row is selected.
 */
using NorenPlugin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EquitySipPlugin
{
    /// <summary>
    /// Interaction logic for OrderHistoryWindow.xaml
    /// </summary>
    public partial class OrderHistoryWindow : WindowBase
    {
        public OrderHistoryWindow()
        {
            InitializeComponent();
            if (EquitySipPluginStores._viewOrderHistory == null)
                EquitySipPluginStores._viewOrderHistory = new OrderHistoryViewModel();
            DataContext = EquitySipPluginStores._viewOrderHistory;
        }

        private void DGridOrdHistory_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (EquitySipPluginStores._viewOrderHistory.SelectedItem == null)
                return;
            EquitySipPluginStores._viewOrderHistory.OrdInfo = EquitySipPluginStores._viewOrderHistory.SelectedItem;
        }
    }
}
