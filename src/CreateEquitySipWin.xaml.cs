/*
 * Code-behind for the window that builds a new equity SIP. It reuses one CreateEquitySipViewModel
 * kept in EquitySipPluginStores, so entered data survives closing and reopening the window. It
 * also wires the scrip and client search boxes to the shared database and to callbacks on that
 * model. Combo-box handlers turn the chosen exchange, frequency and invest type into model
 * settings. Grid handlers delete a scrip on Delete and load a scrip for editing on double-click,
 * and for guest users the first account id is filled in when the window is shown.
 */
using DevExpress.Xpf.Grid;
using NorenPlugin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using static EquitySipPlugin.EquitySipConstants;

namespace EquitySipPlugin
{
    /// <summary>
    /// Interaction logic for CreateEquitySipWin.xaml
    /// </summary>
    public partial class CreateEquitySipWin : WindowBase
    {
        private CreateEquitySipViewModel ViewCreateSip;
        public CreateEquitySipWin()
        {
            InitializeComponent();
            // Created only on first use; every later window binds to the same instance and its
            // existing values.
            if (EquitySipPluginStores._viewCreateSip == null)
                EquitySipPluginStores._viewCreateSip = new CreateEquitySipViewModel();

            ViewCreateSip = EquitySipPluginStores._viewCreateSip;
            DataContext = ViewCreateSip;
            ViewCreateSip.SetTargetWin(this);
            ScripSearchBox.SetTargetDbRef(EquitySipPluginStores.uftdb);
            // At this point the store field and ViewCreateSip are the same object, so either
            // reference reaches the same callback.
            ScripSearchBox.SetScripSelectionCallBack(EquitySipPluginStores._viewCreateSip.OnScripSelection);
            ClientSearchBox.SetTargetDbRef(EquitySipPluginStores.uftdb);
            ClientSearchBox.SetAccountSelectionCallBack(ViewCreateSip.AccountSelectionCallBack);

        }
        private void SIPBasketGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the selected scrip from the basket; other keys pass through
            // unhandled.
            if (e.Key == Key.Delete)
            {
                ViewCreateSip.DeleteSelectedScrip();
            }
        }

        private void ComboBox_SelectedExchChanged(object sender, SelectionChangedEventArgs e)
        {
            string SelectedExchange = string.Empty;
            if (ExchangeCombo.SelectedItem == null)
                return;
            //resetting the search box
            ScripSearchBox.ClearSeacrh();
            SelectedExchange = ExchangeCombo.SelectedItem.ToString();
            // Clearing before switching the exchange keeps results from the previous exchange out
            // of the new lookup.
            ScripSearchBox.SetExchToLookUp(SelectedExchange);
        }

        private void FreqencyCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string strFreqency = string.Empty;
            if (FreqencyCombo.SelectedItem == null)
                return;
            strFreqency = FreqencyCombo.SelectedItem.ToString();
            // Only the four exact labels below are matched. Any other text leaves Frequency at its
            // previous value. For example, "Fortnightly" sets BIWEEKLY.
            switch (strFreqency)
            {
                case "Daily":
                    ViewCreateSip.Frequency = (int)SipFrequency.DAILY;
                    break;
                case "Weekly":
                    ViewCreateSip.Frequency = (int)SipFrequency.WEEKLY;
                    break;
                case "Fortnightly":
                    ViewCreateSip.Frequency = (int)SipFrequency.BIWEEKLY;
                    break;
                case "Monthly":
                    ViewCreateSip.Frequency = (int)SipFrequency.MONTHLY;
                    break;
                default:
                    break;

            }
        }

        public override void OnShowWindow(object[] arrParams)
        {
            base.OnShowWindow(arrParams);

            // Only guest users get an account preselected. accCodes[0] is used, and a null or
            // empty list leaves the client box untouched.
            if (EquitySipPluginStores.uftactions.GetUserPrivilege() == (int)UserType.GUEST)
            {
                var accCodes = EquitySipPluginStores.uftactions.GetAccountIds();
                if (accCodes != null && accCodes.Count > 0)
                {
                    ClientSearchBox.SetAccountId(accCodes[0], true);
                }
            }
        }


        /// <summary>
        /// Function trigger when invest type is changed either Amount or Quantity
        /// Both the field are disabled when no option is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboInvestType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string SelectedInvestType = "";
            if (comboInvestType.SelectedItem == null)
                return;
            SelectedInvestType = comboInvestType.SelectedItem.ToString();

            // Choosing Amount clears the quantity box and zeroes Qty, and choosing Quantity clears
            // the price box and zeroes Price, so only one of the two inputs carries a value. Any
            // other selection changes neither flag.
            if (SelectedInvestType == AMOUNT)
            {
                ViewCreateSip.IsAmount = true;
                ViewCreateSip.IsQty = false;
                QtyTxt.Text = string.Empty;
                ViewCreateSip.Qty = 0;
            }
            else if (SelectedInvestType == QUANTITY)
            {
                ViewCreateSip.IsAmount = false;
                ViewCreateSip.IsQty = true;
                PriceTxt.Text = string.Empty;
                ViewCreateSip.Price = 0;
            }
        }

        private void BasketGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Without a selection there is nothing to load, so the double-click is ignored.
            if (ViewCreateSip.SelectedItem != null)
                ViewCreateSip.LoadModifyScripItem();
        }
    }
}
