/*
 * Holds one order-history record as a bindable object. Every property keeps a private backing
 * field. When a property is assigned a value that differs from the stored one, it stores the value
 * and raises a change notification through SendPropertyChanged, using the matching Order member as
 * the key, so listeners hear only about real changes. Each setter picks a comparison that fits its
 * type: static string.Equals for text, == for numbers and bools, Nullable.Equals for nullable
 * dates and flags, and object.Equals for object references. The TransactionType setter is the one
 * place where setting a property also sets another: it derives TransTypeCode from the transaction
 * type. A static RegUpdateTime method folds incoming timestamps into the shared uUpdTime value and
 * keeps the largest one seen across all records.
 */
using NorenPlugin;
using System;

namespace EquitySipPlugin
{
    /// <summary>
    /// SendPropertyChanged comes from ObservableObject. Leg1Info to Leg4Info hold nested
    /// OrderHistItem instances, so one record can carry up to four leg records of its own type. The
    /// public fields tempValue, CurUser and iLegCount are plain fields and raise no notification
    /// when written.
    /// </summary>
    public class OrderHistItem : ObservableObject
    {
        /// <summary>
        /// Shared by every instance rather than kept per record. It starts at 0, and RegUpdateTime
        /// only ever raises it, so it holds the largest value computed there so far.
        /// </summary>
        public static ulong uUpdTime;

        /// <summary>
        /// Turns a time and a sub-unit count into one comparable number and stores it in uUpdTime
        /// only when it is larger. A norenTime of 0 returns at once, so an unset timestamp never
        /// moves the shared value, whatever nSec holds.
        /// </summary>
        public static void RegUpdateTime(ulong norenTime , ulong nSec )
        {
            if (norenTime == 0) return;
            // With integer division, norenTime - norenTime / Y * Y is norenTime modulo Y, where Y
            // = 365*24*60*60 = 31,536,000, so only the position within the current 365-day span is
            // kept. That remainder is multiplied by 1,000,000 and nSec / 1000 is added. Example:
            // norenTime 31,536,005 and nSec 2,500,000 leave a remainder of 5, giving 5,000,000 +
            // 2,500 = 5,002,500. The remainder is below 31,536,000, so the scaled part stays under
            // about 3.2e13, far inside ulong range.
            ulong nTime = (norenTime - norenTime / (365 * 24*60*60) *  (365 * 24 * 60 * 60)) * 1000000 + nSec / 1000;
            // Keeps the maximum. An equal or smaller value leaves uUpdTime as it is, so the result
            // does not depend on the order in which calls arrive.
            if (uUpdTime < nTime)
                uUpdTime = nTime;
        }
        private uint p_KidId;
        public uint KidId
        {
            get { return p_KidId; }
            set
            {
                // The early return on an equal value keeps repeated assignments from raising
                // notifications. Every setter in this class follows the same check, store, notify
                // order, so the field already holds the new value by the time SendPropertyChanged
                // is called.
                if (p_KidId == value) return;
                p_KidId = value;
                // The key passed is the Order member, not a string built from this property's
                // name. Renaming the property here does not change what listeners receive, and
                // adding a new property needs a matching Order member for this call to compile.
                SendPropertyChanged(Order.KidId);
            }
        }

        private long p_index;
        public long index
        {
            get { return p_index; }
            set
            {
                if (p_index == value) return;
                p_index = value;
                SendPropertyChanged(Order.index);
            }
        }

        /// <summary>
        /// Defaults to 2 rather than 0, so a record that never has a precision assigned still
        /// reports 2 to anything bound to it.
        /// </summary>
        private int p_PreciPoints = 2;
        public int PreciPoints
        {
            get { return p_PreciPoints; }
            set
            {
                if (p_PreciPoints == value) return;
                p_PreciPoints = value;
                SendPropertyChanged(Order.PreciPoints);
            }
        }

        private string p_OrderNum;
        public string OrderNum
        {
            get { return p_OrderNum; }
            set
            {
                // The static string.Equals compares ordinally and case-sensitively and treats two
                // nulls as equal. Assigning null over null raises nothing, while changing "abc" to
                // "ABC" does raise a notification. All string properties below use the same check.
                if (string.Equals(p_OrderNum, value)) return;
                p_OrderNum = value;
                SendPropertyChanged(Order.OrderNum);
            }
        }

        private ScripData p_scripData;
        public ScripData scripData
        {
            get { return p_scripData; }
            set
            {
                // object.Equals returns true for the same reference or two nulls and false when
                // only one side is null. Otherwise it defers to ScripData's own Equals, so what
                // counts as unchanged here depends on that type.
                if (object.Equals(p_scripData, value)) return;
                p_scripData = value;
                SendPropertyChanged(Order.scripData);
            }
        }

        private string p_ExchOrderNumber;
        public string ExchOrderNumber
        {
            get { return p_ExchOrderNumber; }
            set
            {
                if (string.Equals(p_ExchOrderNumber, value)) return;
                p_ExchOrderNumber = value;
                SendPropertyChanged(Order.ExchOrderNumber);
            }
        }

        private string p_SnoNorenOrdNum;
        public string SnoNorenOrdNum
        {
            get { return p_SnoNorenOrdNum; }
            set
            {
                if (string.Equals(p_SnoNorenOrdNum, value)) return;
                p_SnoNorenOrdNum = value;
                SendPropertyChanged(Order.SnoNorenOrdNum);
            }
        }

        private string p_auctionNum;
        public string auctionNum
        {
            get { return p_auctionNum; }
            set
            {
                if (string.Equals(p_auctionNum, value)) return;
                p_auctionNum = value;
                SendPropertyChanged(Order.auctionNum);
            }
        }

        private string p_TransactionType;
        public string TransactionType
        {
            get { return p_TransactionType; }
            set
            {
                if (string.Equals(p_TransactionType, value)) return;
                p_TransactionType = value;
                SendPropertyChanged(Order.TransactionType);
                // The match is case-sensitive and exact. Only "BUY", "BORROW" and "RECALL" give 1;
                // anything else, including "buy", "SELL", an empty string or null, gives -1. The
                // TransactionType notification is sent before TransTypeCode is updated, so a
                // listener that handles it synchronously and reads TransTypeCode still sees the
                // previous code.
                if (p_TransactionType == "BUY" || p_TransactionType == "BORROW" || p_TransactionType == "RECALL")
                    TransTypeCode = 1;
                else
                    TransTypeCode = -1;

            }
        }

        /// <summary>
        /// Starts at 1 while TransactionType starts null. The mapping above would turn null into
        /// -1, but it only runs when TransactionType is assigned a different value, so a fresh
        /// record reports 1. The setter is public, so a direct assignment can make the code
        /// disagree with TransactionType until TransactionType next changes.
        /// </summary>
        private int p_TransTypeCode = 1;
        public int TransTypeCode
        {
            get { return p_TransTypeCode; }
            set
            {
                // TransTypeCode raises its own notification only when the derived value actually
                // changes. Switching from "BUY" to "RECALL" notifies for TransactionType alone,
                // because both map to 1.
                if (p_TransTypeCode == value) return;
                p_TransTypeCode = value;
                SendPropertyChanged(Order.TransTypeCode);
            }
        }

        private string p_Exchange;
        public string Exchange
        {
            get { return p_Exchange; }
            set
            {
                if (string.Equals(p_Exchange, value)) return;
                p_Exchange = value;
                SendPropertyChanged(Order.Exchange);
            }
        }

        private string p_TradingSymbol;
        public string TradingSymbol
        {
            get { return p_TradingSymbol; }
            set
            {
                if (string.Equals(p_TradingSymbol, value)) return;
                p_TradingSymbol = value;
                SendPropertyChanged(Order.TradingSymbol);
            }
        }

        private string p_SpreadTrdSymbol;
        public string SpreadTrdSymbol
        {
            get { return p_SpreadTrdSymbol; }
            set
            {
                if (string.Equals(p_SpreadTrdSymbol, value)) return;
                p_SpreadTrdSymbol = value;
                SendPropertyChanged(Order.SpreadTrdSymbol);
            }
        }

        private string p_Product;
        public string Product
        {
            get { return p_Product; }
            set
            {
                if (string.Equals(p_Product, value)) return;
                p_Product = value;
                SendPropertyChanged(Order.Product);
            }
        }

        private string p_PriceType;
        public string PriceType
        {
            get { return p_PriceType; }
            set
            {
                if (string.Equals(p_PriceType, value)) return;
                p_PriceType = value;
                SendPropertyChanged(Order.PriceType);
            }
        }

        private string p_CustFirm;
        public string CustFirm
        {
            get { return p_CustFirm; }
            set
            {
                if (string.Equals(p_CustFirm, value)) return;
                p_CustFirm = value;
                SendPropertyChanged(Order.CustFirm);
            }
        }

        private string p_PCode;
        public string PCode
        {
            get { return p_PCode; }
            set
            {
                if (string.Equals(p_PCode, value)) return;
                p_PCode = value;
                SendPropertyChanged(Order.PCode);
            }
        }

        private long p_DiscQty;
        public long DiscQty
        {
            get { return p_DiscQty; }
            set
            {
                // A long field compared with ==. No range check is made here, so negative or zero
                // quantities are stored and announced like any other value.
                if (p_DiscQty == value) return;
                p_DiscQty = value;
                SendPropertyChanged(Order.DiscQty);
            }
        }

        private double p_TriggerPrice;
        public double TriggerPrice
        {
            get { return p_TriggerPrice; }
            set
            {
                // Exact == on double. NaN never equals itself, so assigning NaN notifies every
                // time even when NaN is already stored. 0.0 and -0.0 compare equal, so switching
                // between them raises nothing. The other double properties behave the same way.
                if (p_TriggerPrice == value) return;
                p_TriggerPrice = value;
                SendPropertyChanged(Order.TriggerPrice);
            }
        }

        private double p_StopPrice;
        public double StopPrice
        {
            get { return p_StopPrice; }
            set
            {
                if (p_StopPrice == value) return;
                p_StopPrice = value;
                SendPropertyChanged(Order.StopPrice);
            }
        }

        private double p_ProfitPrice;
        public double ProfitPrice
        {
            get { return p_ProfitPrice; }
            set
            {
                if (p_ProfitPrice == value) return;
                p_ProfitPrice = value;
                SendPropertyChanged(Order.ProfitPrice);
            }
        }

        private double p_TrailingPrice;
        public double TrailingPrice
        {
            get { return p_TrailingPrice; }
            set
            {
                if (p_TrailingPrice == value) return;
                p_TrailingPrice = value;
                SendPropertyChanged(Order.TrailingPrice);
            }
        }

        /// <summary>
        /// Token and DSToken are independent strings; setting one never touches the other.
        /// </summary>
        private string p_Token;
        public string Token
        {
            get { return p_Token; }
            set
            {
                if (string.Equals(p_Token, value)) return;
                p_Token = value;
                SendPropertyChanged(Order.Token);
            }
        }

        private string p_DSToken;
        public string DSToken
        {
            get { return p_DSToken; }
            set
            {
                if (string.Equals(p_DSToken, value)) return;
                p_DSToken = value;
                SendPropertyChanged(Order.DSToken);
            }
        }

        private string p_Account;
        public string Account
        {
            get { return p_Account; }
            set
            {
                if (string.Equals(p_Account, value)) return;
                p_Account = value;
                SendPropertyChanged(Order.Account);
            }
        }

        private string p_AccountName;
        public string AccountName
        {
            get { return p_AccountName; }
            set
            {
                if (string.Equals(p_AccountName, value)) return;
                p_AccountName = value;
                SendPropertyChanged(Order.AccountName);
            }
        }

        private string p_ExchAcId;
        public string ExchAcId
        {
            get { return p_ExchAcId; }
            set
            {
                if (string.Equals(p_ExchAcId, value)) return;
                p_ExchAcId = value;
                SendPropertyChanged(Order.ExchAcId);
            }
        }

        private string p_User;
        public string User
        {
            get { return p_User; }
            set
            {
                if (string.Equals(p_User, value)) return;
                p_User = value;
                SendPropertyChanged(Order.User);
            }
        }

        private string p_ReportType;
        public string ReportType
        {
            get { return p_ReportType; }
            set
            {
                if (string.Equals(p_ReportType, value)) return;
                p_ReportType = value;
                SendPropertyChanged(Order.ReportType);
            }
        }

        private string p_OrderStatus;
        public string OrderStatus
        {
            get { return p_OrderStatus; }
            set
            {
                if (string.Equals(p_OrderStatus, value)) return;
                p_OrderStatus = value;
                SendPropertyChanged(Order.OrderStatus);
            }
        }

        private string p_UIStatus ;
        public string UIStatus
        {
            get { return p_UIStatus ; }
            set
            {
                if (string.Equals(p_UIStatus , value)) return;
                p_UIStatus  = value;
                SendPropertyChanged(Order.UIStatus );
            }
        }

        private string p_OrderText ;
        public string OrderText
        {
            get { return p_OrderText ; }
            set
            {
                if (string.Equals(p_OrderText , value)) return;
                p_OrderText  = value;
                SendPropertyChanged(Order.OrderText );
            }
        }


        private string p_curOrderText;
        public string curOrderText
        {
            get { return p_curOrderText; }
            set
            {
                if (string.Equals(p_curOrderText, value)) return;
                p_curOrderText = value;
                SendPropertyChanged(Order.curOrderText);
            }
        }

        /// <summary>
        /// A plain stored flag. Nothing in this class sets it from OrderStatus, ReportType or
        /// RejBy, so callers must keep it consistent with them.
        /// </summary>
        private bool p_IsRejected;
        public bool IsRejected
        {
            get { return p_IsRejected; }
            set
            {
                if (p_IsRejected == value) return;
                p_IsRejected = value;
                SendPropertyChanged(Order.IsRejected);
            }
        }

        private long p_Quantity ;
        public long Quantity
        {
            get { return p_Quantity ; }
            set
            {
                // Quantity, TotalFillQty, FillQty, CancelQty and UnfilledSize are separate fields
                // with no link in this class. Changing one does not recompute or notify the
                // others, so any relation such as unfilled = quantity minus filled has to be kept
                // by the caller.
                if (p_Quantity  == value) return;
                p_Quantity  = value;
                SendPropertyChanged(Order.Quantity );
            }
        }

        private long p_TotalFillQty;
        public long TotalFillQty
        {
            get { return p_TotalFillQty; }
            set
            {
                if (p_TotalFillQty == value) return;
                p_TotalFillQty = value;
                SendPropertyChanged(Order.TotalFillQty);
            }
        }

        private long p_FillQty ;
        public long FillQty
        {
            get { return p_FillQty ; }
            set
            {
                if (p_FillQty  == value) return;
                p_FillQty  = value;
                SendPropertyChanged(Order.FillQty );
            }
        }

        private long p_CancelQty ;
        public long CancelQty
        {
            get { return p_CancelQty ; }
            set
            {
                if (p_CancelQty  == value) return;
                p_CancelQty  = value;
                SendPropertyChanged(Order.CancelQty );
            }
        }

        private long p_UnfilledSize;
        public long UnfilledSize
        {
            get { return p_UnfilledSize; }
            set
            {
                if (p_UnfilledSize == value) return;
                p_UnfilledSize = value;
                SendPropertyChanged(Order.UnfilledSize);
            }
        }

        private double p_Price;
        public double Price
        {
            get { return p_Price; }
            set
            {
                if (p_Price == value) return;
                p_Price = value;
                SendPropertyChanged(Order.Price);
            }
        }

        private double p_FillPrice ;
        public double FillPrice
        {
            get { return p_FillPrice ; }
            set
            {
                if (p_FillPrice  == value) return;
                p_FillPrice  = value;
                SendPropertyChanged(Order.FillPrice );
            }
        }

        private double p_FillAvgPrice ;
        public double FillAvgPrice
        {
            get { return p_FillAvgPrice ; }
            set
            {
                if (p_FillAvgPrice  == value) return;
                p_FillAvgPrice  = value;
                SendPropertyChanged(Order.FillAvgPrice );
            }
        }

        /// <summary>
        /// A public field rather than a property. Writing it raises no change notification, and
        /// nothing in this class reads it.
        /// </summary>
        public double tempValue;

        private string p_SnoOrderType ;
        public string SnoOrderType
        {
            get { return p_SnoOrderType ; }
            set
            {
                if (string.Equals(p_SnoOrderType , value)) return;
                p_SnoOrderType  = value;
                SendPropertyChanged(Order.SnoOrderType );
            }
        }

        private string p_ExchUserId ;
        public string ExchUserId
        {
            get { return p_ExchUserId ; }
            set
            {
                if (string.Equals(p_ExchUserId , value)) return;
                p_ExchUserId  = value;
                SendPropertyChanged(Order.ExchUserId );
            }
        }

        private DateTime? p_NorenOrgTimeStamp ;
        public DateTime? NorenOrgTimeStamp
        {
            get { return p_NorenOrgTimeStamp ; }
            set
            {
                // Nullable.Equals treats two nulls as equal and a null against a value as
                // different. Otherwise it compares the DateTime values, which compares ticks and
                // ignores Kind, so the same ticks with a different Kind raise nothing. The other
                // DateTime? properties use the same check.
                if (Nullable.Equals(p_NorenOrgTimeStamp , value)) return;
                p_NorenOrgTimeStamp  = value;
                SendPropertyChanged(Order.NorenOrgTimeStamp );
            }
        }

        private DateTime? p_NorenTimeStamp ;
        public DateTime? NorenTimeStamp
        {
            get { return p_NorenTimeStamp ; }
            set
            {
                if (Nullable.Equals(p_NorenTimeStamp , value)) return;
                p_NorenTimeStamp  = value;
                SendPropertyChanged(Order.NorenTimeStamp );
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, unlike most string properties here. A later
        /// assignment of null counts as a change and raises a notification.
        /// </summary>
        private string p_MLNorenTimeStamp = string.Empty;
        public string MLNorenTimeStamp
        {
            get { return p_MLNorenTimeStamp; }
            set
            {
                if (string.Equals(p_MLNorenTimeStamp, value)) return;
                p_MLNorenTimeStamp = value;
                SendPropertyChanged(Order.MLNorenTimeStamp);
            }
        }

        /// <summary>
        /// Also starts empty. FillTime is kept as text, separate from the DateTime? stamps, and
        /// nothing here converts between them.
        /// </summary>
        private string p_FillTime=string.Empty;
        public string FillTime
        {
            get { return p_FillTime; }
            set
            {
                if (string.Equals(p_FillTime, value)) return;
                p_FillTime = value;
                SendPropertyChanged(Order.FillTime);
            }
        }

        private DateTime? p_ExchTimeStamp ;
        public DateTime? ExchTimeStamp
        {
            get { return p_ExchTimeStamp ; }
            set
            {
                if (Nullable.Equals(p_ExchTimeStamp , value)) return;
                p_ExchTimeStamp  = value;
                SendPropertyChanged(Order.ExchTimeStamp );
            }
        }

        private DateTime? p_lNorenTimeStamp ;
        public DateTime? lNorenTimeStamp
        {
            get { return p_lNorenTimeStamp ; }
            set
            {
                if (Nullable.Equals(p_lNorenTimeStamp , value)) return;
                p_lNorenTimeStamp  = value;
                SendPropertyChanged(Order.lNorenTimeStamp );
            }
        }

        private DateTime? p_lExchTimeStamp ;
        public DateTime? lExchTimeStamp
        {
            get { return p_lExchTimeStamp ; }
            set
            {
                if (Nullable.Equals(p_lExchTimeStamp , value)) return;
                p_lExchTimeStamp  = value;
                SendPropertyChanged(Order.lExchTimeStamp );
            }
        }

        /// <summary>
        /// Stored as text with no parsing here. It is not passed to RegUpdateTime by anything in
        /// this class, so turning it into a number is left to the caller.
        /// </summary>
        private string p_NorenNSec ;
        public string NorenNSec
        {
            get { return p_NorenNSec ; }
            set
            {
                if (string.Equals(p_NorenNSec , value)) return;
                p_NorenNSec  = value;
                SendPropertyChanged(Order.NorenNSec );
            }
        }

        private string p_NorenExchNSec ;
        public string NorenExchNSec
        {
            get { return p_NorenExchNSec ; }
            set
            {
                if (string.Equals(p_NorenExchNSec , value)) return;
                p_NorenExchNSec  = value;
                SendPropertyChanged(Order.NorenExchNSec );
            }
        }

        private string p_BrokerId ;
        public string BrokerId
        {
            get { return p_BrokerId ; }
            set
            {
                if (string.Equals(p_BrokerId , value)) return;
                p_BrokerId  = value;
                SendPropertyChanged(Order.BrokerId );
            }
        }

        private string p_PanNum ;
        public string PanNum
        {
            get { return p_PanNum ; }
            set
            {
                if (string.Equals(p_PanNum , value)) return;
                p_PanNum  = value;
                SendPropertyChanged(Order.PanNum );
            }
        }

        private string p_OrdDuration ;
        public string OrdDuration
        {
            get { return p_OrdDuration ; }
            set
            {
                if (string.Equals(p_OrdDuration , value)) return;
                p_OrdDuration  = value;
                SendPropertyChanged(Order.OrdDuration );
            }
        }

        private string p_OrdRemarks ;
        public string OrdRemarks
        {
            get { return p_OrdRemarks ; }
            set
            {
                if (string.Equals(p_OrdRemarks , value)) return;
                p_OrdRemarks  = value;
                SendPropertyChanged(Order.OrdRemarks );
            }
        }

        private string p_FixRemarks;
        public string FixRemarks
        {
            get { return p_FixRemarks; }
            set
            {
                if (string.Equals(p_FixRemarks, value)) return;
                p_FixRemarks = value;
                SendPropertyChanged(Order.FixRemarks);
            }
        }

        private string p_OrdSrc;
        public string OrdSrc
        {
            get { return p_OrdSrc; }
            set
            {
                if (string.Equals(p_OrdSrc, value)) return;
                p_OrdSrc = value;
                SendPropertyChanged(Order.OrdSrc);
            }
        }

        private string p_InteropExchSeg ;
        public string InteropExchSeg
        {
            get { return p_InteropExchSeg ; }
            set
            {
                if (string.Equals(p_InteropExchSeg , value)) return;
                p_InteropExchSeg  = value;
                SendPropertyChanged(Order.InteropExchSeg );
            }
        }

        private string p_ModifiedBy;
        public string ModifiedBy
        {
            get { return p_ModifiedBy; }
            set
            {
                if (string.Equals(p_ModifiedBy, value)) return;
                p_ModifiedBy = value;
                SendPropertyChanged(Order.ModifiedBy);
            }
        }


        private string p_RejBy ;
        public string RejBy
        {
            get { return p_RejBy ; }
            set
            {
                if (string.Equals(p_RejBy , value)) return;
                p_RejBy  = value;
                SendPropertyChanged(Order.RejBy );
            }
        }

        /// <summary>
        /// Held as a string rather than a bool, so "Y", "y" and "Yes" are all distinct values. Each
        /// change between them raises a notification under the case-sensitive check.
        /// </summary>
        private string p_IsAmoOrder ;
        public string IsAmoOrder
        {
            get { return p_IsAmoOrder ; }
            set
            {
                if (string.Equals(p_IsAmoOrder , value)) return;
                p_IsAmoOrder  = value;
                SendPropertyChanged(Order.IsAmoOrder );
            }
        }

        private string p_ExchUserInfo ;
        public string ExchUserInfo
        {
            get { return p_ExchUserInfo ; }
            set
            {
                if (string.Equals(p_ExchUserInfo , value)) return;
                p_ExchUserInfo  = value;
                SendPropertyChanged(Order.ExchUserInfo );
            }
        }

        /// <summary>
        /// Starts as "Working Orders", so a fresh record falls in that state until it is assigned
        /// another. The check is case-sensitive like every other string here.
        /// </summary>
        private string p_OrderState = "Working Orders";
        public string OrderState
        {
            get { return p_OrderState; }
            set
            {
                if (string.Equals(p_OrderState, value)) return;
                p_OrderState = value;
                SendPropertyChanged(Order.OrderState);
            }
        }

        private double p_MktProtPerc;
        public double MktProtPerc
        {
            get { return p_MktProtPerc; }
            set
            {
                // Stored as given; no range is enforced, so values outside 0 to 100 pass through
                // unchanged.
                if (p_MktProtPerc == value) return;
                p_MktProtPerc = value;
                SendPropertyChanged(Order.MktProtPerc);
            }
        }

        private string p_AlgoId;
        public string AlgoId
        {
            get { return p_AlgoId; }
            set
            {
                if (string.Equals(p_AlgoId, value)) return;
                p_AlgoId = value;
                SendPropertyChanged(Order.AlgoId);
            }
        }
        private string p_AlgoCat;
        public string AlgoCat
        {
            get { return p_AlgoCat; }
            set
            {
                if (string.Equals(p_AlgoCat, value)) return;
                p_AlgoCat = value;
                SendPropertyChanged(Order.AlgoCat);
            }
        }
        private string p_AlgoName;
        public string AlgoName
        {
            get { return p_AlgoName; }
            set
            {
                if (string.Equals(p_AlgoName, value)) return;
                p_AlgoName = value;
                SendPropertyChanged(Order.AlgoName);
            }
        }
        private string p_LocationId;
        public string LocationId
        {
            get { return p_LocationId; }
            set
            {
                if (string.Equals(p_LocationId, value)) return;
                p_LocationId = value;
                SendPropertyChanged(Order.LocationId);
            }
        }
        private string p_GuiID;
        public string GuiID
        {
            get { return p_GuiID; }
            set
            {
                if (string.Equals(p_GuiID, value)) return;
                p_GuiID = value;
                SendPropertyChanged(Order.GuiID);
            }
        }
        private string p_OrgGuiID;
        public string OrgGuiID
        {
            get { return p_OrgGuiID; }
            set
            {
                if (string.Equals(p_OrgGuiID, value)) return;
                p_OrgGuiID = value;
                SendPropertyChanged(Order.OrgGuiID);
            }
        }
        /// <summary>
        /// Kept as text, so no numeric validation happens when it is set.
        /// </summary>
        private string p_NoOfinst;
        public string NoOfinst
        {
            get { return p_NoOfinst; }
            set
            {
                if (string.Equals(p_NoOfinst, value)) return;
                p_NoOfinst = value;
                SendPropertyChanged(Order.NoOfinst);
            }
        }
        private string p_uiDevcode;
        public string uiDevcode
        {
            get { return p_uiDevcode; }
            set
            {
                if (string.Equals(p_uiDevcode, value)) return;
                p_uiDevcode = value;
                SendPropertyChanged(Order.uiDevcode);
            }
        }

        private string p_BasketOrdId;
        public string BasketOrdId
        {
            get { return p_BasketOrdId; }
            set
            {
                if (string.Equals(p_BasketOrdId, value)) return;
                p_BasketOrdId = value;
                SendPropertyChanged(Order.BasketOrdId);
            }
        }

        private string p_LineOrdId;
        public string LineOrdId
        {
            get { return p_LineOrdId; }
            set
            {
                if (string.Equals(p_LineOrdId, value)) return;
                p_LineOrdId = value;
                SendPropertyChanged(Order.LineOrdId);
            }
        }


        private string p_SubLineOrdId;
        public string SubLineOrdId
        {
            get { return p_SubLineOrdId; }
            set
            {
                if (string.Equals(p_SubLineOrdId, value)) return;
                p_SubLineOrdId = value;
                SendPropertyChanged(Order.SubLineOrdId);
            }
        }
        private bool p_IsBasketOrder = false;
        public bool IsBasketOrder
        {
            get { return p_IsBasketOrder; }
            set
            {
                // Defaults to false explicitly, the same as bool's own default. Nothing in this
                // class derives it from BasketOrdId, LineOrdId or SubLineOrdId.
                if (p_IsBasketOrder == value) return;
                p_IsBasketOrder = value;
                SendPropertyChanged(Order.IsBasketOrder);
            }
        }

        private bool p_IsBlockDeal = false;
        public bool IsBlockDeal
        {
            get { return p_IsBlockDeal; }
            set
            {
                if (p_IsBlockDeal == value) return;
                p_IsBlockDeal = value;
                SendPropertyChanged(Order.IsBlockDeal);
            }
        }
        
        private long p_ID;
        public long ID
        {
            get { return p_ID; }
            set
            {
                // ID and ParentID are independent longs. Setting ParentID does not update
                // bHasChildren on this or any other record.
                if (p_ID == value) return;
                p_ID = value;
                SendPropertyChanged(Order.ID);
            }
        }

        private long p_ParentID;
        public long ParentID
        {
            get { return p_ParentID; }
            set
            {
                if (p_ParentID == value) return;
                p_ParentID = value;
                SendPropertyChanged(Order.ParentID);
            }
        }
        /// <summary>
        /// A nullable flag that starts at false rather than null, so a fresh record reports no
        /// children instead of unknown. Nullable.Equals treats assigning null over false as a
        /// change.
        /// </summary>
        private bool? p_bHasChildren = false;
        public bool? bHasChildren
        {
            get { return p_bHasChildren; }
            set
            {
                if (Nullable.Equals(p_bHasChildren, value)) return;
                p_bHasChildren = value;
                SendPropertyChanged(Order.bHasChildren);
            }
        }
        
        /// <summary>
        /// Starts empty rather than null, so text bindings see an empty leg name until one is
        /// assigned.
        /// </summary>
        private string p_LegName = string.Empty;
        public string LegName
        {
            get { return p_LegName; }
            set
            {
                if (string.Equals(p_LegName, value)) return;
                p_LegName = value;
                SendPropertyChanged(Order.LegName);
            }
        }

        private string p_GTTOrdId;
        public string GTTOrdId
        {
            get { return p_GTTOrdId; }
            set
            {
                if (string.Equals(p_GTTOrdId, value)) return;
                p_GTTOrdId = value;
                SendPropertyChanged(Order.GTTOrdId);
            }
        }

        private string p_RegionId;
        public string RegionId
        {
            get { return p_RegionId; }
            set
            {
                if (string.Equals(p_RegionId, value)) return;
                p_RegionId = value;
                SendPropertyChanged(Order.RegionId);
            }
        }

        private OrderHistItem p_Leg1Info;
        public OrderHistItem Leg1Info
        {
            get { return p_Leg1Info; }
            set
            {
                // object.Equals with no Equals override in this class compares references, unless
                // a base type supplies one. Assigning a different OrderHistItem holding identical
                // data therefore still raises a notification, and assigning the same instance
                // again does not.
                if (Object.Equals(p_Leg1Info, value)) return;
                p_Leg1Info = value;
                SendPropertyChanged(Order.Leg1Info);
            }
        }

        private OrderHistItem p_Leg2Info;
        public OrderHistItem Leg2Info
        {
            get { return p_Leg2Info; }
            set
            {
                if (Object.Equals(p_Leg2Info, value)) return;
                p_Leg2Info = value;
                SendPropertyChanged(Order.Leg2Info);
            }
        }
        private OrderHistItem p_Leg3Info;
        public OrderHistItem Leg3Info
        {
            get { return p_Leg3Info; }
            set
            {
                if (Object.Equals(p_Leg3Info, value)) return;
                p_Leg3Info = value;
                SendPropertyChanged(Order.Leg3Info);
            }
        }
        private OrderHistItem p_Leg4Info;
        public OrderHistItem Leg4Info
        {
            get { return p_Leg4Info; }
            set
            {
                if (Object.Equals(p_Leg4Info, value)) return;
                p_Leg4Info = value;
                SendPropertyChanged(Order.Leg4Info);
            }
        }
        /// <summary>
        /// CurUser and iLegCount are plain public fields that raise no notification. Nothing in
        /// this class keeps iLegCount in step with how many of Leg1Info to Leg4Info are set.
        /// </summary>
        public string CurUser;
        public int iLegCount;

    }
}
