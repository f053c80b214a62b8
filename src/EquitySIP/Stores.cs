namespace EquitySipPlugin
{
    public static class EquitySipPluginStores
    {
        #region REQUIRED APIs
        public static NorenPlugin.IOrderApi OrderApi;
        public static NorenPlugin.INorenApi NorenApi;
        public static NorenPlugin.IReqApi ReqApi;
        public static NorenPlugin.IUFTActions uftactions;
        public static IUFTDb uftdb;
        #endregion

        #region VIEW MODELS
        public static CreateEquitySipWin _winCreateSip;
        public static OrderHistoryWindow _winOrdHistWindow;
        public static EquitySipMainViewModel PluginVM;
        
        public static EquitySipBookViewModel _viewEqtSipBook;
        public static CreateEquitySipViewModel _viewCreateSip;
        public static OpenEquityOrderViewModel _viewOpenOrderEquity;
        public static CloseEquityOrderViewModel _viewCloseOrderEquity;
        public static OrderHistoryViewModel _viewOrderHistory;

        public static bool bOrderBookInitialized { get; set; } = false;
        public static bool bInitializeSuccess = false;
        #endregion

        #region UI
        public static EquitySipBook EqtSipWindow = new EquitySipBook();
        #endregion

        public static SipStore _Sipstore = new SipStore();
    }
}
