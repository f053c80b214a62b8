/*
 * Code-behind for a document panel that lists closed equity SIP orders. The constructor creates a
 * fresh CloseEquityOrderViewModel, publishes it in EquitySipPluginStores._viewCloseOrderEquity and
 * binds it as DataContext, so the store refers to the model of the most recently built panel.
 * Double-clicking opens the SIP order history for the selected row, and Ctrl+Left expands or
 * collapses the focused master row in the grid.
 */
using NorenPlugin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EquitySipPlugin
{
    /// <summary>
    /// Interaction logic for CloseEquitySipBook.xaml
    /// </summary>
    public partial class CloseEquitySipBook : UFT_DocumentPanel
    {
        private CloseEquityOrderViewModel vModel;
        public CloseEquitySipBook()
        {
            InitializeComponent();
            vModel = new CloseEquityOrderViewModel();
            EquitySipPluginStores._viewCloseOrderEquity = vModel;
            DataContext = vModel;
        }
        private void UFT_DocumentPanel_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        private void BasketGrid_expandKeydown(object sender, KeyEventArgs e)
        {
            // This is the control to expand/collapse master-detail rows via the keyboard.
            DevExpress.Xpf.Grid.TableView tableView = sender as DevExpress.Xpf.Grid.TableView;
            // A negative FocusedRowHandle means no data row is focused, so there is no master row
            // to toggle; the key is also ignored when another view has focus.
            if (!tableView.IsFocusedView || tableView.FocusedRowHandle < 0)
                return;
            if (e.Key == Key.Left && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                bool toExpand = !tableView.Grid.IsMasterRowExpanded(tableView.FocusedRowHandle);
                tableView.Grid.SetMasterRowExpanded(tableView.FocusedRowHandle, toExpand);
                e.Handled = true;
            }
        }

        private void CloseSipOB_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The selection is read through the store, which is the same object as vModel unless a
            // panel built later has replaced it.
            if (EquitySipPluginStores._viewCloseOrderEquity.SelectedItem == null)
                return;
            SipStore.InvokeSipOrderHistory(EquitySipPluginStores._viewCloseOrderEquity.SelectedItem.SIPId,EquitySipPluginStores._viewCloseOrderEquity.SelectedItem.TrdSym); 
        }
    }
}
