/*
 * Data classes for equity SIP orders and their display. SchedulSip holds one scheduled SIP with
 * its per-scrip legs in SipItems, and it derives the status text and trading symbol from Status
 * and the first leg's token. SipOrder carries a similar record for order history under partly
 * different property names. SchedulSipItems and HisItem describe single legs,
 * InvestmentPropertyNames reads localized labels from the message dictionary, and WeekViewSelected
 * is a bindable day choice.
 */
using System;
using System.Collections.ObjectModel;
using UFTrader.CustomControls;

namespace EquitySipPlugin
{
    /// <summary>
    /// One scheduled SIP as shown in the open and closed order books. Only CheckState raises change
    /// notifications; the other settable properties are plain auto-properties, so a bound view does
    /// not refresh when they are set afterwards.
    /// </summary>
    public class SchedulSip : ObservableObject
    {
        /// <summary>
        /// Backing field written by both the StatusMsg getter and setter.
        /// </summary>
        private string _statusMsg;

        /// <summary>
        /// Unique number assigned to the Scheduled SIP SChemes...
        /// </summary>
        public string SIPId
        {
            get;
            set;
        }
        public string StartDate
        {
            get;
            set;
        }
        public string EndDate
        {
            get;
            set;
        }
        public string Frequency
        {
            get;
            set;
        }
        /// <summary>
        /// Numeric properties with initializers start at 0 and most strings at empty. Properties
        /// without an initializer start as null, and Reason, ScripCode and StateNumber are
        /// explicitly null, so code reading these strings must allow null.
        /// </summary>
        public int TransactionCode { get; set; } = 0;
        /// <summary>
        /// Amount holds whole numbers only, unlike the double QtyAmt and QtyValue further down.
        /// </summary>
        public int Amount { get; set; } = 0;
        /// <summary>
        /// 0 - Amount not valid
        /// 1 - Amount is valid
        /// </summary>
        public int AmountValid
        {
            get;
            set;
        }
        /// <summary>
        /// 0 - Quantity not valid
        /// 1 - Quantity is valid
        /// </summary>
        public int Quantityvalid
        {
            get;
            set;
        }
        public int OrderType { get; set; } = 0;
        public int DAY { get; set; } = 0;
        public string Product { get; set; } = string.Empty;
        public string Priority { get; set; } = string.Empty;
        public int BuyOrSell { get; set; } = 0;
        public int DiscQty { get; set; } = 0;
        public string ExchCode { get; set; } = string.Empty;
        public int Status { get; set; } = 0;
        public string MarketPriority { get; set; } = string.Empty;
        public int PartnershipCode { get; set; } = 0;
        public int MarginPct { get; set; } = 0;
       
        public string ClientGroup
        {
            get;
            set;
        }
        public string ClientGroupId
        {
            get;
            set;
        }
        public string ClientGroupAcronym
        {
            get;
            set;
        }
        public string ClientId
        {
            get;
            set;
        }
        public string ClientCode { get; set; } = string.Empty;
        public string BranchCode
        {
            get;
            set;
        }
        public string EmployeeCode { get; set; } = string.Empty;
        public string Reason { get; set; } = null;
        public string ScripCode { get; set; } = null;
        public string ScripValid
        {
            get;
            set;
        }
        public string Remarks { get; set; } = string.Empty;
        public string StateNumber { get; set; } = null;
        public string StatusActions
        {
            get;
            set;
        }
        public string CxlFlag
        {
            get;
            set;
        }
        public string MobileNumber { get; set; } = string.Empty;
        public int RecordCount { get; set; } = 0;
        /// <summary>
        /// 0 - Call Support
        /// 1 - Call RM
        /// 2 - OTP Validate Fail
        /// </summary>
        public int Message { get; set; } = 0;
        public string TrackingId { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public int InvestType
        {
            get;
            set;
        }
        public int ModifiedCount { get; set; } = 0;
        public string AuthorizedBy { get; set; } = string.Empty;
        /// <summary>
        /// 0 - If you want to Cancel the SIP Order by Email 
        /// 1 - If you want to Cancel the SIP Order by Phone 
        /// </summary>
        public int Platfrms { get; set; } = 0;
        public int AppCode { get; set; } = 0;
        public string Password { get; set; } = string.Empty;
        public int OrderStatus
        {
            get;
            set;
        }
        public string WithSL { get; set; } = string.Empty;
        public string CopyReq { get; set; } = string.Empty;
        public string DisableReason { get; set; } = string.Empty;
        public string PriceType { get; set; } = string.Empty;
        public string Trigprice { get; set; } = string.Empty;
        public string PartnerId { get; set; } = string.Empty;
        public string Remark { get; set; } = string.Empty;
        public int Source
        {
            get;
            set;
        }
        public string CreateUserId
        {
            get;
            set;
        }
        public int CurrentStatus
        {
            get;
            set;
        }
        public string LastModifiedUser
        {
            get;
            set;
        }
        /// <summary>
        /// TotAmt is held as text, so any arithmetic on it needs a parse first.
        /// </summary>
        public string TotAmt { get; set; } = string.Empty;
        public int Defaultsip { get; set; } = 0;

        #region New Properties for SIP
        public int SipType { get; set; } = 0;
        public string FolderCode
        {
            get;
            set;
        }
        public string MemberCode
        {
            get;
            set;
        }
        public string POA
        {
            get;
            set;
        }
        public string Email { get; set; } = string.Empty;
        public string InsType { get; set; } = string.Empty;
        public string Symbol { get; set; } = string.Empty;
        public int OptType { get; set; } = 0;
        public int StrikePrc { get; set; } = 0;
        public double RmsHldFd { get; set; } = 0.0;
        public int Qty { get; set; } = 0;
        public double QtyAmt { get; set; } = 0.0;
        public double QtyValue { get; set; } = 0.0;
        #endregion



        /// <summary>
        /// Starts as an empty collection, so TrdSym falls back to Symbol until legs are added.
        /// </summary>
        public ObservableCollection<SchedulSipItems> SipItems { get; set; } = new ObservableCollection<SchedulSipItems>();
        /// <summary>
        /// Derived from Status on every read: 0 Submitted, 1 Confirmed, 2 Cancelled, 3 Partially
        /// Confirm, 4 Hold, 5 Pause, 7 End, and anything else "--". For example, Status 6 shows
        /// "--". A value assigned through the setter is replaced by the mapping at the next read.
        /// </summary>
        public string StatusMsg
        {
            get
            {
                if (Status == 0)
                {
                    _statusMsg = "Submitted";
                }
                else if (Status == 1)
                {
                    _statusMsg = "Confirmed";
                }
                else if (Status == 2)
                {
                    _statusMsg = "Cancelled";
                }
                else if (Status == 3)
                {
                    _statusMsg = "Partially Confirm";
                }
                else if (Status == 4)
                {
                    _statusMsg = "Hold";
                }
                else if (Status == 5)
                {
                    _statusMsg = "Pause";
                }
                else if (Status == 7)
                {
                    _statusMsg = "End";
                }
                else
                {
                    _statusMsg = "--";
                }
                return _statusMsg;
            }
            set
            {
                _statusMsg = value;
            }
        }
        /// <summary>
        /// Read-only and recomputed on each access. With at least one leg, it resolves the first
        /// leg's Token through GetDisplayName, which returns an empty string unless the token has
        /// the form EXCH|number. With no legs, or a null collection, it returns Symbol.
        /// </summary>
        public string TrdSym
        {
            get
            {
                if(SipItems != null && SipItems.Count > 0)
                {
                    return EquitySipPluginStores.GetDisplayName(SipItems[0].Token);
                }
                else
                {
                    return Symbol;
                }
            }
        }
        bool _checkState;
        public bool CheckState
        {
            get => _checkState;
            set
            {
                // Setting the same value returns early, so CheckState is raised only on a real
                // change, such as the toggle from the open book's first column.
                if (_checkState == value)
                {
                    return;
                }

                _checkState = value;
                OnPropertyRaised("CheckState");
            }
        }
    }

    #region ModifySipOrder

    /// <summary>
    /// Token is a public field, not a property, so WPF data binding cannot reach it.
    /// </summary>
    public class ModSipItem
    {
        public string Token;
    }
    #endregion

    /// <summary>
    /// One scrip leg of a SchedulSip. TrdSym passes Token to GetDisplayName, so Token must have the
    /// EXCH|number form, such as NSE|5, to yield a symbol name.
    /// </summary>
    public class SchedulSipItems
    {
        public int Status
        {
            get;
            set;
        }
        public string RejReason
        {
            get;
            set;
        }
        public string Token
        {
            get;
            set;
        }
        public string ExchCode
        {
            get;
            set;
        }
        public int TransSide
        {
            get;
            set;
        }
        public int Qty
        {
            get;
            set;
        }
        public double Price
        {
            get;
            set;
        }
        public string Remarks
        {
            get;
            set;
        }
        public int SQty
        {
            get;
            set;
        }
        public string ScripName
        {
            get;
            set;
        }
    }

    #region SipOrderHistory

    /// <summary>
    /// Order history record for one SIP. It uses different names from SchedulSip for fields such as
    /// the dates (SipStartDt, SipEndDt) and the client group (ClntGrpId, ClntGrpAcrm), so values do
    /// not carry over between the two types by name. It adds TriggerModify, has no StatusMsg or
    /// TrdSym, and none of its properties raise change notifications.
    /// </summary>
    public class SipOrder : ObservableObject
    {
        public string SIPId { get; set; }
        public string SipStartDt { get; set; }
        public string SipEndDt { get; set; }
        public string Frequency { get; set; }
        public int IsAmount { get; set; } = 0;
        public int IsQuantity { get; set; } = 0;
        public int OrderType { get; set; } = 0;
        public int DAY { get; set; } = 0;
        public string Product { get; set; } = string.Empty;
        /// <summary>
        /// Priority, MarketPriority and PriceType default to null here, whereas SchedulSip defaults
        /// them to empty strings.
        /// </summary>
        public string Priority { get; set; } = null;
        public int BuyOrSell { get; set; } = 0;
        public int DiscQty { get; set; } = 0;
        public string ExchCode { get; set; }
        public int Status { get; set; } = 0;
        public string MarketPriority { get; set; } = null;
        public int ParentCode { get; set; } = 0;
        public int MarginPct { get; set; } = 0;
        public string ClientGroup { get; set; }
        public string ClntGrpId { get; set; }
        public string ClntGrpAcrm { get; set; }
        public string ClientId { get; set; }
        public string ClientCode { get; set; }
        public string BranchCode { get; set; }
        public string EmployeeCode { get; set; }
        public string Reason { get; set; }
        public string ScripCode { get; set; }
        public string ScripValid { get; set; }
        public string Remarks { get; set; }
        public string StateNumber { get; set; } = null;
        public string StatusActions { get; set; } = null;
        public string CxlFlag { get; set; }
        public string MobileNumber { get; set; } = string.Empty;
        public int RecordCount { get; set; } = 0;
        public int Message { get; set; } = 0;
        public string TrackingId { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public int InvestType { get; set; }
        public int ModifiedCount { get; set; } = 0;
        public string AuthorizedBy { get; set; } = string.Empty;
        public int Platfrms { get; set; } = 0;
        public int AppCode { get; set; } = 0;
        public string Password { get; set; } = string.Empty;

        public int OrderStatus
        {
            get;
            set;
        }
        public string WithSL { get; set; } = string.Empty;
        public string CopyReq { get; set; } = string.Empty;
        public string DisableReason { get; set; } = string.Empty;
        public string PriceType { get; set; } = null;
        public string Trigprice { get; set; } = string.Empty;
        public string PartnerId { get; set; } = string.Empty;
        public string Remark { get; set; } = string.Empty;
        public int Source { get; set; } = 0;
        public string CreateUserId { get; set; }
        public int CurrentStatus { get; set; } = 0;
        public string LastModifiedUser { get; set; }
        public string TriggerModify { get; set; } = string.Empty;
        public string TotAmt { get; set; } = string.Empty;
        public int Defaultsip { get; set; } = 0;
        /// <summary>
        /// Legs share the SchedulSipItems type with SchedulSip and start as an empty collection.
        /// </summary>
        public ObservableCollection<SchedulSipItems> SipItems { get; set; } = new ObservableCollection<SchedulSipItems>();
    }

    #endregion

    #region OrderHistory Listing
    /// <summary>
    /// Has the same members as SchedulSipItems but is a separate type used for the history listing;
    /// neither type raises change notifications.
    /// </summary>
    public class HisItem
    {
        public int Status
        {
            get;
            set;
        }
        public string RejReason
        {
            get;
            set;
        }
        public string Token
        {
            get;
            set;
        }
        public string ExchCode
        {
            get;
            set;
        }
        public int TransSide
        {
            get;
            set;
        }
        public int Qty
        {
            get;
            set;
        }
        public double Price
        {
            get;
            set;
        }
        public string Remarks
        {
            get;
            set;
        }
        public int SQty
        {
            get;
            set;
        }

        public string ScripName
        {
            get;
            set;
        }
    }

    #endregion

    /// <summary>
    /// The static fields are read from AllMsgs once, when the type is first used, so the message
    /// dictionary must be available by then. A missing key throws KeyNotFoundException, and later
    /// changes to the messages are not picked up.
    /// </summary>
    public class InvestmentPropertyNames
    {
        public static string Date = EquitySipPluginStores.AllMsgs["DATE"];
        public static string Symbol = EquitySipPluginStores.AllMsgs["SYMBOL"];
        /// <summary>
        /// Amount
        /// </summary>
        public static string Amount = EquitySipPluginStores.AllMsgs["AMOUNT"];
        /// <summary>
        /// Count
        /// </summary>
        public static string Count = EquitySipPluginStores.AllMsgs["COUNT"];
    }

    /// <summary>
    /// Holds a single Weeks string, empty by default.
    /// </summary>
    public class WeekSelection
    {
        public string Weeks { get; set; } = string.Empty;
    }

    /// <summary>
    /// Bindable day entry. Unlike SchedulSip.CheckState, every setter here raises its change
    /// notification even when the value is unchanged.
    /// </summary>
    public class WeekViewSelected : ObservableObject
    {
        private bool _isSelected;
        private string _name;
        private int _day;
        private int _dayOfWeek;
        private int _isEnable;
        public int Day 
        {
            get { return _day; }
            set
            {
                _day = value;
                OnPropertyRaised("Day");
            }
        }
        public int DayOfWeek
        {
            get { return _dayOfWeek; }
            set
            {
                _dayOfWeek = value;
                OnPropertyRaised("DayOfWeek");
            }
        }
        public string Name 
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyRaised("Name");
            }
        }
        /// <summary>
        /// IsEnable is an int, not a bool, so a binding that needs a bool must convert it.
        /// </summary>
        public int IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                OnPropertyRaised("IsEnable");
            }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {

                _isSelected = value;
                OnPropertyRaised("IsSelected");
            }
        }

    }

}
