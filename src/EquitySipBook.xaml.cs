/*
 * Code-behind for the dockable equity SIP book. It binds to a single EquitySipBookViewModel,
 * created on first use and kept in EquitySipPluginStores, and hands the window to the model
 * through SetTargetWin. Ctrl+Left expands or collapses the focused master row of the grid. The
 * dock open and close overrides only delegate to the base class.
 */
using NorenPlugin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace EquitySipPlugin
{
    /// <summary>
    /// Interaction logic for EquitySipBook.xaml
    /// </summary>
    public partial class EquitySipBook : UFT_DockWindow
    {
        private EquitySipBookViewModel ViewSipBook;
        public EquitySipBook()
        {
            InitializeComponent();
            if (EquitySipPluginStores._viewEqtSipBook == null)
                EquitySipPluginStores._viewEqtSipBook = new EquitySipBookViewModel();
            ViewSipBook = EquitySipPluginStores._viewEqtSipBook;
            DataContext = ViewSipBook;
            ViewSipBook.SetTargetWin(this);
        }
        public BitmapImage GetPluginIcon()
        {
            // TryFindResource yields null when SIPIcon is not found, and the cast then returns
            // null; a resource of another type would throw InvalidCastException.
            return (BitmapImage)TryFindResource("SIPIcon");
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

        public override void OnInvokeDockWindow(object[] arrParams)
        {
            base.OnInvokeDockWindow(arrParams);
        }
        public override void OnDockWindowClose()
        {
            base.OnDockWindowClose();
        }

    }
}
