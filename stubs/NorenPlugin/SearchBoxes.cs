// Stand-in for the Noren terminal's plug-in SDK (assembly NorenPlugin): its scrip and client search boxes, on plain WPF.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NorenPlugin;

namespace UFTrader.CustomControls
{
    // Lists the scrips of the chosen exchange from the scrip database; choosing one calls the plug-in back.
    public class NpScripSearchBox : ComboBox
    {
        private IUFTDb db;
        private string exchange;
        private Action onSelection;

        public NpScripSearchBox()
        {
            IsEditable = true;
            DisplayMemberPath = nameof(ScripData.TradingSymbol);
            SelectionChanged += (sender, e) =>
            {
                if (SelectedItem != null)
                    onSelection?.Invoke();
            };
        }

        public void SetTargetDbRef(IUFTDb scripDb)
        {
            db = scripDb;
            SetExchToLookUp(exchange);
        }

        public void SetScripSelectionCallBack(Action callback) => onSelection = callback;

        public void SetExchToLookUp(string lookUpExchange)
        {
            exchange = lookUpExchange;
            ItemsSource = exchange == null ? null : db?.GetScrips(exchange);
        }

        public void ClearSeacrh()
        {
            SelectedItem = null;
            Text = string.Empty;
        }

        public void SetExchTrdSym(ScripData scrip, bool enable) => SetExchTrdSym(scrip?.Exchange, scrip?.Token, enable);

        public void SetExchTrdSym(string exchange, string token, bool enable)
        {
            SetExchToLookUp(exchange);
            SelectedItem = (ItemsSource as List<ScripData>)?.Find(s => s.Token == token);
            IsEnabled = enable;
        }

        public ScripData GetSelectedScrip() => SelectedItem as ScripData;

        public bool IsScripSelected(Window owner, string message) => SearchBoxMessage.Check(SelectedItem != null, this, owner, message);
    }

    // An account id, typed or set; leaving the box chooses it.
    public class NpClientSearchBox : TextBox
    {
        private Action onSelection;

        public NpClientSearchBox()
        {
            LostFocus += (sender, e) => onSelection?.Invoke();
        }

        // The scrip database holds no accounts here: the account is typed or set.
        public void SetTargetDbRef(IUFTDb scripDb)
        {
        }

        public void SetAccountSelectionCallBack(Action callback) => onSelection = callback;

        public void SetAccountId(string accountId, bool enable, string hint = "")
        {
            Text = accountId;
            IsEnabled = enable;
            SetToolTip(null, hint);
        }

        public string GetSelectedClientId() => Text.Trim();

        public void SetAccountHint(string accountId, string exchange) => SetToolTip(null, accountId + " " + exchange);

        public void SetToolTip(object toolTip, string hint) => ToolTip = toolTip ?? (string.IsNullOrWhiteSpace(hint) ? null : hint);

        public bool IsAccountIdSelected(Window owner) => SearchBoxMessage.Check(GetSelectedClientId().Length > 0, this, owner, "Please Select Account");
    }

    internal static class SearchBoxMessage
    {
        public static bool Check(bool chosen, Control box, Window owner, string message)
        {
            if (chosen)
                return true;
            box.Focus();
            MessageBox.Show(owner ?? Window.GetWindow(box), message, "Invalid Input", MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }
    }
}
