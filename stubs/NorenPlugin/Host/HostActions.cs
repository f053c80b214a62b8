// Stand-in for the Noren terminal's services to a plug-in (IUFTActions), for the example host: message boxes, the
// logged-in user and accounts, product names, scrip and LTP look-ups from the scrip master, windows, the log and the
// message table.
using System;
using System.Collections.Generic;
using System.Windows;
using NorenPlugin;

namespace EquitySipHost
{
    public class HostActions : IUFTActions
    {
        private static readonly Dictionary<string, string> ProductAliases = new Dictionary<string, string>
        {
            { "C", "CNC" }, { "I", "MIS" }, { "M", "NRML" }
        };

        private static readonly Dictionary<string, string> Messages = new Dictionary<string, string>
        {
            { "MARKET", "Market" }, { "LIMIT", "Limit" }, { "NSE", "NSE" }, { "BSE", "BSE" },
            { "DAILY", "Daily" }, { "WEEKLY", "Weekly" }, { "FORTNIGHTLY", "Fortnightly" }, { "MONTHLY", "Monthly" },
            { "PURCHASE", "Purchase" }, { "RESUME", "Resume" }, { "PAUSE", "Pause" }, { "CLOSE", "Close" },
            { "DATE", "Date" }, { "SYMBOL", "Symbol" }, { "AMOUNT", "Amount" }, { "COUNT", "Count" }
        };

        private readonly ScripMaster scrips;
        private readonly string user;
        private readonly List<string> accounts;
        private readonly int privilege;

        public HostActions(ScripMaster scrips, string user, List<string> accounts, int privilege)
        {
            this.scrips = scrips;
            this.user = user;
            this.accounts = accounts;
            this.privilege = privilege;
        }

        public void ShowMessageBox(Window owner, string caption, string message, ApiConstants.IconType icon)
        {
            var image = icon == ApiConstants.IconType.Critical ? MessageBoxImage.Error
                : icon == ApiConstants.IconType.Warning ? MessageBoxImage.Warning : MessageBoxImage.Information;
            MessageBox.Show(message, caption, MessageBoxButton.OK, image);
        }

        // Yes is 1.
        public int ShowMessageBoxDailog(Window owner, string caption, string message, ApiConstants.MsgBoxButtons buttons) =>
            MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes ? 1 : 0;

        public void AddLog(string message, string details, ApiConstants.LogMsgType type) => Console.WriteLine($"{type}: {message} {details}");

        public void NPlugShow_DebugMessage(Exception exception) => Console.WriteLine(exception);

        public void InvokeWindow(WindowBase window, bool modal, object[] args = null)
        {
            window.OnShowWindow(args);
            if (modal)
                window.ShowDialog();
            else
                window.Show();
        }

        public int GetUserPrivilege() => privilege;

        public List<string> GetAccountIds() => accounts;

        public string GetLoggedInUser() => user;

        public string GetProdUiAliasName(string product) => ProductAliases.TryGetValue(product ?? string.Empty, out var alias) ? alias : product;

        public ScripData GetScripInfoFrmToken(string exchange, string token) => scrips.GetScrip(exchange, token);

        // The plug-in watches only the LTP.
        public object GetWatchProperty(string key, string property, DataType type) => scrips.GetLtp(key);

        public void AddWatchFromPlugin(Action<MwItem> onUpdate, string exchange, string token, int watcherId, bool snapshot) =>
            onUpdate(new MwItem { Exchange = exchange, Token = token, LTP = scrips.GetLtp(exchange + "|" + token) });

        public Dictionary<string, string> get_AllMsgs() => Messages;

        public IUFTDb GetDataBase() => scrips;
    }
}
