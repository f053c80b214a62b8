/*
 * Plugin entry point and shared state for the equity SIP plugin. EquitySipPluginStores exposes the
 * plugin name and version, the message dictionary, the drop-down lists and the icon. It also holds
 * static slots for the view models, which the windows fill on first use and read to reach each
 * other. GetDisplayName turns an "EXCH|number" key into a scrip name through the host database.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NorenPlugin;
using UFTrader.CustomControls;

namespace EquitySipPlugin
{
    /// <summary>
    /// Contract for loaders that return markup strings, one per styled control type.
    /// </summary>
    public interface IEquitySipPlugin
    {
        string LoadToggleButtonTss();
        string LoadTextTss();
        string LoadComboBoxTss();
        string LoadListBoxTss();
        string LoadTextBlockTss();
        string LoadButtonTss();
        string LoadSelectionButtonTss();
        string LoadDatePickerTss();
        string LoadDictionaryTss();
        string LoadPasswordBoxTss();
        string LoadListViewTss();
        string LoadListViewItemTss();
        string LoadPathTss();
        string LoadRectTss();
        string LoadControlTss();
    }
    public partial class EquitySipPluginStores : PluginInfo
    {
        /// <summary>
        /// Each access calls uftactions.get_AllMsgs(), so uftactions must be set before any message
        /// lookup, including the ones in this constructor.
        /// </summary>
        public static Dictionary<string, string> AllMsgs => uftactions.get_AllMsgs();

        public override string Name => "Start SIP Orders";

        public override Version Version => new Version("1.2.7");
        /// <summary>
        /// The same two offsets are also hard-coded in GetDisplayName.
        /// </summary>
        public static Dictionary<string, uint> exchangeToToken = new Dictionary<string, uint>()
        {
            {"NSE", 26000 },
            {"BSE", 45001 },
        };
        #region CommonProperty
        public static dynamic uftnetactions;
        public static BitmapImage SIPIcon;
        public static SipOrder SipOrder { get; set; } = new SipOrder();

        public static ObservableCollection<SchedulSip> _sipOrders { get; set; } = new ObservableCollection<SchedulSip>();
        public static List<string> DDExchange { get; set; }
        public static List<string> DDSIPFrequency { get; set; }

        public static List<string> DDEarlyCloseType { get; set; }
        public static List<string> DDMarketAside { get; set; }

        public static EquitySipMainViewModel PluginVM { get; set; }
        public static EquitySipBookViewModel _viewEqtSipBook { get; set; }
        public static CreateEquitySipViewModel _viewCreateSip { get; set; }
        public static OpenEquityOrderViewModel _viewOpenOrderEquity { get; set; }
        public static CloseEquityOrderViewModel _viewCloseOrderEquity { get; set; }
        public static OrderHistoryViewModel _viewOrderHistory { get; set; }
        public static Dictionary<string,string> VarietyMapping { get; set; }
        #endregion

        /// <summary>
        /// The constructor assigns static members, so each new instance rebuilds the shared lists
        /// and VarietyMapping.
        /// </summary>
        public EquitySipPluginStores()
        {
            // Maps the localized Market and Limit labels to the codes MKT and L. If both messages
            // were equal, the initializer would throw ArgumentException for the duplicate key.
            VarietyMapping = new Dictionary<string, string>()
            {
                { AllMsgs["MARKET"],"MKT" },
                { AllMsgs["LIMIT"],"L" }
            };
            if (ApplicationDetails.NorenPluginVersion > new Version(6, 0, 5, 0))
            {
                NorenPluginVersion = "WPFNorenPlugin";
            }

#region UI FOR PLUGIN
            SIPIcon = new BitmapImage(new Uri("pack://application:,,,/EquitySipPlugin;component/images/sip.ico", UriKind.RelativeOrAbsolute));
#endregion

#region INITIALIZE_CONSTANTS_&_CASE_VALUES

            DDExchange = new List<string>()
            {
                AllMsgs["NSE"],AllMsgs["BSE"]
            };
            DDSIPFrequency = new List<string>()
            {
                AllMsgs["DAILY"], AllMsgs["WEEKLY"], AllMsgs["FORTNIGHTLY"],AllMsgs["MONTHLY"]
            };
            DDEarlyCloseType = new List<string>()
            {
                AllMsgs["PURCHASE"],AllMsgs["RESUME"],AllMsgs["PAUSE"],AllMsgs["CLOSE"]
            };
            //This Lists For Market and Aside
            DDMarketAside = new List<string>()
            {
                "Market",
                "Quantity",
                "Ask Price",
                "Bid Price",
                "Day High",
                "Day Low"
            };
#endregion
        }

        /// <summary>
        /// Example: "NSE|5" splits into two parts, 5 parses and becomes 26005, and that token is
        /// looked up for NSE. A null or empty key, or one without exactly two parts, returns an
        /// empty string. A non-numeric second part returns "##ERROR##", and exchanges other than
        /// NSE and BSE keep the raw number.
        /// </summary>
        public static string GetDisplayName(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            string ts = string.Empty;
            string[] sToken = key.Split('|');
            if (sToken.Length > 1 && sToken.Length < 3)
            {
                int iToken = 0;
                if (!int.TryParse(sToken[1], out iToken))
                    return "##ERROR##";
                if (sToken[0] == "NSE")
                    iToken += 26000;
                else if (sToken[0] == "BSE")
                    iToken += 45001;
                // Fetches the database through uftnetactions and points uftactions at that same
                // object before the lookup.
                _ = uftnetactions.get_db();
                uftactions = uftnetactions;
                ts = UFTActionsWrapper.ScripToToken(uftactions.GetDataBase(), sToken[0], UI.sTkndet, iToken);
            }
            return ts;
        }
    }
}
