/*
 * Holds the plugin's fixed values: order status codes with display labels, the identity values
 * EquitySipMain reports to the host, request names for SIP operations, SIP state and sizing
 * labels, and the buy and sell colours.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace EquitySipPlugin
{
    public static class EquitySipConstants
    {
        /// <summary>
        /// Each status's Description attribute holds its display text. Some labels repeat across
        /// members: New is used by New and IOI_NEW, Cancelled by Cancelled and IOI_CANCEL, Replaced
        /// by Replaced and IOI_REPLACE, and Pending Replace by PendingReplace and
        /// RT_SL_PENDING_REPLACE. Because of this, a label cannot be mapped back to a single code.
        /// </summary>
        public enum OrderStatus
        {
            [Description("Fill")]
            Fill = 49, //'1'

            [Description("Rejected")]
            Rejected = 56,

            [Description("Cancelled")]
            Cancelled = 52,

            [Description("Pending Cancel")]
            PendingCancel = 54,

            [Description("Pending Replace")]
            PendingReplace = 69,

            [Description("Pending New")]
            PendingNew = 65,

            [Description("Modify Received")]
            ModifyAck = 109,

            [Description("Fill GiveUp")]
            FillGiveUp = 103,

            [Description("New")]
            New = 48,

            [Description("Replaced")]
            Replaced = 53,

            [Description("Complete")]
            Complete = 50,

            [Description("Order Received")]
            RT_NEW_ACK = 110,

            [Description("Cancel Received")]
            RT_CAN_ACK = 99,

            [Description("Pending Validation")]
            RT_PENDING_VALIDATION = 118,

            [Description("Replace Rejection")]
            RT_REPLACE_REJECTION = 114,

            [Description("Cancel Rejection")]
            RT_CANCEL_REJECTION = 120,

            [Description("Lapsed")]
            RT_LAPSED = 108,

            [Description("Modify Lapsed")]
            RT_MOD_LAPSED = 112,

            [Description("Cancel Lapsed")]
            RT_CAN_LAPSED = 113,

            [Description("Drop Copy Trade")]
            RT_DROP_COPY = 100,

            [Description("Triggered")]
            RT_TRIGGER = 116,

            [Description("Trigger Pending")]
            RT_PENDING_TRIGGER = 115,

            [Description("Pending Replace")]
            RT_SL_PENDING_REPLACE = 101,

            [Description("AMO Received")]
            AMO_RECEIVED = 98,

            [Description("AMO Replaced")]
            AMO_REPLACED = 66,

            [Description("AMO Cancelled")]
            AMO_CANCELED = 88,

            [Description("AMO Rejected")]
            AMO_REPLACE_REJECTION = 105,

            [Description("Auth Pending")]
            RT_AUTH_PENDING = 80,

            [Description("Price Confirmation")]
            PRICE_CONFIRM = 117,

            [Description("New")]
            IOI_NEW = 78,

            [Description("Cancelled")]
            IOI_CANCEL = 67,

            [Description("Replaced")]
            IOI_REPLACE = 82,

            [Description("Done")]
            BLU_DFD = 51
        }

        /// <summary>
        /// These are copied into EquitySipMain's property initializers when a plugin object is
        /// created, and the host reads them from there.
        /// </summary>
        public const int PLUGIN_SCHEMA = 102;
        public const string PLUGIN_VERSION = "1.2.7";
        public const string PLUGIN_NAME = "EquitySIP";
        public const string PLUGIN_ROLE = "AR_PLUG_EQTSIP";
        public const string PLUGIN_BUILD_NUM = "20240903";

        /// <summary>
        /// Request names for placing, modifying, fetching details of and cancelling a SIP, kept as
        /// fixed text.
        /// </summary>
        public const string NORENUI_PLACE_EQUITY_SIP = "esreg";
        public const string NORENUI_PLACE_MODIFY_SIP = "esmod";
        public const string NORENUI_GET_SIP_DETAILS = "esdets";
        public const string NORENUI_CANCEL_SIP = "escn";

        /// <summary>
        /// Request names for listing SIPs in plain, detailed and closed form, fetching a SIP's
        /// order history, and pausing or resuming a SIP.
        /// </summary>
        public const string NORENUI_GET_SIP_LIST = "eslst";
        public const string NORENUI_GET_SIP_LIST_DETAILS = "eslstDt";
        public const string NORENUI_GET_CLOSED_SIP_LIST_DETAILS = "eslstEx";
        public const string NORENUI_GET_SIP_ORDHISTORY = "ndbrGtSipHist";
        public const string NORENUI_PAUSESIP = "espau";
        public const string NORENUI_RESUMESIP = "esrme";

        public const string ACTIVE = "Active";
        public const string INACTIVE = "InActive";
        public const string PAUSED = "Paused";
        public const string CANCELLED = "Cancelled";
        public const string EXPIRED = "Expired";

        public const string AMOUNT = "Amount";
        public const string QUANTITY = "Quantity";
        public const string PRODUCT_C = "C";

        public const string UI_PRE_AMO = "Pre AMO";
        public const string UI_AMO = "AMO";

        /// <summary>
        /// Both brushes are built once, when the class is first used, and every caller shares the
        /// same instances. CLR_BUY gives an explicit FF alpha. CLR_SELL uses the six-digit form,
        /// which BrushConverter also reads as fully opaque.
        /// </summary>
        public static Brush CLR_BUY = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF48B9FF");
        public static Brush CLR_SELL = (SolidColorBrush)new BrushConverter().ConvertFrom("#F0777F");
    }
}
