/*
 * Static fields shared across the whole plugin: the host APIs that EquitySipMain.GetPlugger fills
 * in, window references, initialization flags, and the single book window and SipStore created
 * when the class is first used.
 */
namespace EquitySipPlugin
{
    public partial class EquitySipPluginStores
    {
        #region REQUIRED APIs
        public static NorenPlugin.IOrderApi OrderApi;
        public static NorenPlugin.INorenApi NorenApi;
        public static NorenPlugin.IReqApi ReqApi;
        public static NorenPlugin.IUFTActions uftactions;
        public static NorenPlugin.IUFTDb uftdb;
        #endregion

        #region VIEW MODELS
        public static CreateEquitySipWin _winCreateSip;
        public static OrderHistoryWindow _winOrdHistWindow;

        public static bool bOrderBookInitialized { get; set; } = false;
        public static bool bInitializeSuccess = false;
        #endregion

        #region UI
        public static EquitySipBook EqtSipWindow = new EquitySipBook();
        #endregion

        public static SipStore _Sipstore = new SipStore();
    }
}
