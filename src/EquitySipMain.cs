/*
 * Exposes the equity SIP book to the host as an IUFTPlugin, found through its MEF export. The host
 * sets the API, action and database properties and then calls GetPlugger. GetPlugger copies those
 * values into the static EquitySipPluginStores fields, builds the order book panels while the
 * store flag says they are not built yet, requests SIP orders, and returns the shared book window.
 * The other properties are fixed metadata for the host.
 */
using FontAwesome.WPF;
using NorenPlugin;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace EquitySipPlugin
{
    [Export(typeof(IUFTPlugin))]
    public class EquitySipMain : IUFTPlugin
    {
        /// <summary>
        /// Taken from the static store at construction, so every EquitySipMain instance returns the
        /// same window.
        /// </summary>
        private readonly EquitySipBook EqtSip = EquitySipPluginStores.EqtSipWindow;
        List<string> _client = new List<string>();
        public string PluggerName { get; set; } = EquitySipConstants.PLUGIN_NAME;
        public string PluggerRoleKey { get; set; } = EquitySipConstants.PLUGIN_ROLE;
        public PluginParameters args { get; set; }

        public string PluggerCaption
        {
            // Appends the number of controls in lstSRS only when there are two or more, so three
            // gives EquitySIP3. With zero or one it is just the name.
            get { return string.Format($"{PluggerName}{((lstSRS.Count > 1) ? lstSRS.Count.ToString() : "")}"); }
        }
        public int NPlugSchema { get; set; } = EquitySipConstants.PLUGIN_SCHEMA;
        public string PluginVersion { get; set; } = EquitySipConstants.PLUGIN_VERSION;
        public IUFTActions uftActions { get; set; }

        public string MenuName { get; set; } = "Trading";
        public string GroupName { get; set; } = "Order Entry";
        public string PluginBuildNum { get; set; } = EquitySipConstants.PLUGIN_BUILD_NUM;

        private List<UserControl> lstSRS = new List<UserControl>();

        bool _loadlogin = false;
        public bool LoadonLogin
        {
            get { return _loadlogin; }
            set { _loadlogin = value; }
        }

        public object GetPlugger()
        {
            EquitySipPluginStores.OrderApi = GetOrderApi;
            EquitySipPluginStores.NorenApi = GetNorenApi;
            EquitySipPluginStores.ReqApi = GetRequestApi;
            EquitySipPluginStores.uftactions = uftActions;
            EquitySipPluginStores.uftdb = uftDb;

            if (!EquitySipPluginStores.bOrderBookInitialized)
            {
                EquitySipPluginStores._viewEqtSipBook.InitializeOrdBookPanels();
            }

            // Runs on every call, not just the first, so each request from the host issues
            // GetSipOrders again.
            EquitySipPluginStores._viewEqtSipBook.GetSipOrders();
            return EqtSip;
        }

        public BitmapImage PluginBitmap => EqtSip.GetPluginIcon();
        public IOrderApi GetOrderApi { get; set; }
        public INorenApi GetNorenApi { get; set; }
        public IReqApi GetRequestApi { get; set; }
        public bool HideInRibbon { get; set; }
        public IUFTDb uftDb { get; set; }
        public string Shortcut { get; set; }
        public string ShrtctTrgtClass { get; set; }
    }
}
