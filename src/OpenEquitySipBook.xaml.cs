/*
 * Code-behind for the document panel listing open equity SIP orders. Each construction creates a
 * new OpenEquityOrderViewModel and stores it in EquitySipPluginStores._viewOpenOrderEquity, so the
 * store refers to the latest panel's model. A click in the first visible column toggles the
 * selected order's CheckState, and Ctrl+Left expands or collapses the focused master row. A
 * double-click opens the SIP order history for the selected order.
 */
using NorenPlugin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EquitySipPlugin
{
    /// <summary>
    /// Interaction logic for OpenEquitySipBook.xaml
    /// </summary>
    public partial class OpenEquitySipBook : UFT_DocumentPanel
    {
        public OpenEquityOrderViewModel vModel;
        public OpenEquitySipBook()
        {
            InitializeComponent();
            vModel = new OpenEquityOrderViewModel();
            EquitySipPluginStores._viewOpenOrderEquity = vModel;
            DataContext = vModel;
        }
        private void UFT_DocumentPanel_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        private void SIpOrderBook_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Works out which grid element is under the pointer from the original event source.
            // Only row cells in the column at visible index 0 count, so clicks elsewhere,
            // including headers, leave CheckState alone.
            DevExpress.Xpf.Grid.TableViewHitInfo hi = ((DevExpress.Xpf.Grid.TableView)(sender as UFT_DataGrid).View).CalcHitInfo(e.OriginalSource as DependencyObject);
            if (hi.HitTest == DevExpress.Xpf.Grid.TableViewHitTest.RowCell && hi.Column.ActualVisibleIndex == 0)
            {
                // The toggle applies to the view model's SelectedItem, not to a row taken from the
                // hit test.
                if (vModel.SelectedItem != null)
                {
                    vModel.SelectedItem.CheckState = !vModel.SelectedItem.CheckState;
                }
            }

        }

        private void BasketGrid_expandKeydown(object sender, KeyEventArgs e)
        {
            // This is the control to expand/collapse master-detail rows via the keyboard.
            DevExpress.Xpf.Grid.TableView tableView = sender as DevExpress.Xpf.Grid.TableView;
            // Ignored when another view has focus or no data row is focused (negative handle).
            if (!tableView.IsFocusedView || tableView.FocusedRowHandle < 0)
                return;
            if (e.Key == Key.Left && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                bool toExpand = !tableView.Grid.IsMasterRowExpanded(tableView.FocusedRowHandle);
                tableView.Grid.SetMasterRowExpanded(tableView.FocusedRowHandle, toExpand);
                e.Handled = true;
            }
        }

        private void SIpOrderBook_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (EquitySipPluginStores._viewOpenOrderEquity.SelectedItem == null)
                return;
            // Reads the selection through the store, which is vModel unless a panel built later
            // has replaced it.
            SipStore.InvokeSipOrderHistory(EquitySipPluginStores._viewOpenOrderEquity.SelectedItem.SIPId, EquitySipPluginStores._viewOpenOrderEquity.SelectedItem.TrdSym);
        }
    }
}
