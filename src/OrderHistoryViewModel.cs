/*
 * Collects the order-history records of one trading symbol and exposes them, together with the
 * first record and several visibility flags, as notifying properties for a WPF view.
 * `OnGetOrderHistory` receives each response chunk on the UI thread. A non-final chunk is
 * deserialized into `SafBroadcastParams` and passed to `AddToOrdHistoryList`. That method drops
 * records for other symbols, converts the rest through `GetOrderHistItem` and appends them. The
 * final chunk shows either a "no data" alert or the shared history window, depending on whether
 * any matching record arrived. `SetTradingSymbol` must run before a request because records are
 * filtered against `CurTradingSymbol`. `ClearPrevOrderHistory` must run before a request because
 * the header record is only chosen while `OrdInfo` is null.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using NorenPlugin;
using ProtoBuf;
using OmsProtos;
using static NorenPlugin.ApiConstants;
using static EquitySipPlugin.EquitySipConstants;

namespace EquitySipPlugin
{
    /// <summary>
    /// Every property setter below returns early when the new value equals the stored one, so
    /// `OnPropertyChanged` fires only on real changes and bound controls are not refreshed
    /// needlessly.
    /// </summary>
    public class OrderHistoryViewModel : BaseViewModel
    {
        private ObservableCollection<OrderHistItem> _orderHistoryList;
        /// <summary>
        /// Replacing the collection with the same instance raises no notification. Items added to
        /// or cleared from the existing instance are reported by `ObservableCollection` itself.
        /// </summary>
        public ObservableCollection<OrderHistItem> OrderHistoryList
        {
            get => _orderHistoryList;
            set
            {
                if (Equals(_orderHistoryList, value))
                    return;

                _orderHistoryList = value;
                OnPropertyChanged(nameof(OrderHistoryList));
            }
        }

        private OrderHistItem p_OrdInfo;
        /// <summary>
        /// Header record for the view. Its setter also derives `IsOrderRejected` and `hasRemarks`,
        /// so those two flags always follow whichever record is assigned here, including null.
        /// </summary>
        public OrderHistItem OrdInfo
        {
            get { return p_OrdInfo; }
            set
            {
                if (value == p_OrdInfo) return;

                p_OrdInfo = value;
                OnPropertyChanged(nameof(OrdInfo));

                // `OrderText` is filled only when the message carried a rejection reason, so only
                // rejected records make the rejection panel visible. Null collapses it.
                if (value == null || string.IsNullOrEmpty(value.OrderText))
                    IsOrderRejected = Visibility.Collapsed;
                else
                    IsOrderRejected = Visibility.Visible;

                if (value == null || string.IsNullOrEmpty(value.OrdRemarks))
                    hasRemarks = Visibility.Collapsed;
                else
                    hasRemarks = Visibility.Visible;
            }
        }

        private OrderHistItem selectedItem;
        public OrderHistItem SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value))
                    return;

                selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Each instance parses these hex colour strings with `BrushConverter`. They are plain
        /// fields, so reassigning one raises no change notification. `BlueBack` and `RedBack` are
        /// picked for `OrdHisBack` when the first record arrives.
        /// </summary>
        public Brush BlueBack = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF2989D8"));
        public Brush RedBack = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF7F7F"));
        public Brush VoiletBack = (SolidColorBrush)(new BrushConverter().ConvertFrom("#8A2BE2"));

        public OrderHistoryViewModel()
        {
            // Creates the collection up front so `AddToOrdHistoryList` and `ClearPrevOrderHistory`
            // can use it without a null check.
            OrderHistoryList = new ObservableCollection<OrderHistItem>();
        }

        private bool _mbIsDataPresent;
        /// <summary>
        /// Set true by the first matching record and set false by `SetTradingSymbol`. At the end of
        /// a response it decides between the "no data" alert and opening the window.
        /// </summary>
        public bool bIsDataPresent
        {
            get => _mbIsDataPresent;
            set
            {
                if (_mbIsDataPresent == value)
                    return;
                _mbIsDataPresent = value;
                OnPropertyChanged(nameof(bIsDataPresent));
            }
        }

        private string _mCurTradingSymbol;
        public string CurTradingSymbol
        {
            get { return _mCurTradingSymbol; }
            set
            {
                // Ordinal, case-sensitive comparison, the same rule `AddToOrdHistoryList` uses
                // when matching incoming records against this symbol.
                if (string.Equals(_mCurTradingSymbol, value, StringComparison.Ordinal)) return;

                _mCurTradingSymbol = value;
                OnPropertyChanged(nameof(CurTradingSymbol));
            }
        }

        /// <summary>
        /// A null or empty symbol is ignored, keeping the previous symbol and flag. Otherwise the
        /// flag is reset, so the next end of response reports "no data" unless a matching record
        /// arrives first.
        /// </summary>
        public void SetTradingSymbol(string strTrdSymb)
        {
            if (string.IsNullOrEmpty(strTrdSymb))
                return;

            CurTradingSymbol = strTrdSymb;
            bIsDataPresent = false;
        }

        /// <summary>
        /// Called once per deserialized record. Exceptions are caught, so one bad record cannot
        /// stop later chunks from being processed.
        /// </summary>
        public void AddToOrdHistoryList(SafBroadcastParams safHistoryParams)
        {
            try
            {
                // If `CurTradingSymbol` is null, no record can match, because a non-empty symbol
                // never equals null. Records for other symbols are dropped without setting the
                // data flag.
                if (safHistoryParams == null || string.IsNullOrEmpty(safHistoryParams.TradingSymbol) ||
               !safHistoryParams.TradingSymbol.Equals(CurTradingSymbol))
                    return;

                // The flag is set before conversion. With a non-null argument `GetOrderHistItem`
                // returns a new item, so the null check below only guards against a changed
                // converter.
                bIsDataPresent = true;
                OrderHistItem orderHist = GetOrderHistItem(safHistoryParams);
                if (orderHist == null) return;
                // Only the first record after a clear becomes the header. For example, if its
                // `TransTypeCode` is 1 the background is `BlueBack`, and any other code gives
                // `RedBack`. Later records are only appended and never move the header.
                if (OrdInfo == null)
                {
                    OrdInfo = orderHist;
                    SelectedItem = orderHist;
                    ShowNrmlOrdStats = true;
                    ShowScripInfo = Visibility.Collapsed;
                    OrdHisBack = OrdInfo.TransTypeCode == 1 ? BlueBack : RedBack;
                }
                OrderHistoryList.Add(orderHist);
            }
            catch (Exception ex)
            {
                // On failure the record is not added, but flags already set above, such as
                // `bIsDataPresent`, stay set.
                EquitySipPluginStores.uftactions.NPlugShow_DebugMessage(ex);
            }
        }

        /// <summary>
        /// Setting `OrdInfo` to null lets the next record become the header again, and its setter
        /// collapses the rejection and remarks panels. `CurTradingSymbol`, `bIsDataPresent` and
        /// `SelectedItem` are left unchanged here.
        /// </summary>
        public void ClearPrevOrderHistory()
        {
            OrdInfo = null;
            OrderHistoryList.Clear();
            ShowNrmlOrdStats = true;
            ShowScripInfo = Visibility.Collapsed;

            // Hidden, unlike Collapsed, keeps the legs' layout space reserved while their content
            // is invisible.
            ShowLeg3Info = Visibility.Hidden;
            ShowLeg4Info = Visibility.Hidden;
        }


        private Visibility _isOrderRejected;
        public Visibility IsOrderRejected
        {
            get => _isOrderRejected;
            set
            {
                if (_isOrderRejected == value)
                    return;

                _isOrderRejected = value;
                OnPropertyChanged(nameof(IsOrderRejected));
            }
        }

        private Brush _OrdHisBack;
        public Brush OrdHisBack
        {
            get => _OrdHisBack;
            set
            {
                if (Equals(_OrdHisBack, value))
                    return;

                _OrdHisBack = value;
                OnPropertyChanged(nameof(OrdHisBack));
            }
        }

        /// <summary>
        /// Starts true and is set back to true both on clear and when the first record arrives.
        /// </summary>
        private bool _ShowNrmlOrdStats = true;
        public bool ShowNrmlOrdStats
        {
            get => _ShowNrmlOrdStats;
            set
            {
                if (_ShowNrmlOrdStats == value)
                    return;
                _ShowNrmlOrdStats = value;
                OnPropertyChanged(nameof(ShowNrmlOrdStats));
            }
        }

        private Visibility _hasRemarks = Visibility.Collapsed;
        public Visibility hasRemarks
        {
            get => _hasRemarks;
            set
            {
                if (_hasRemarks == value)
                    return;

                _hasRemarks = value;
                OnPropertyChanged(nameof(hasRemarks));
            }
        }

        private Visibility _ShowScripInfo = Visibility.Collapsed;
        public Visibility ShowScripInfo
        {
            get => _ShowScripInfo;
            set
            {
                if (_ShowScripInfo == value)
                    return;
                _ShowScripInfo = value;
                OnPropertyChanged(nameof(ShowScripInfo));
            }
        }

        private Visibility _ShowLeg3Info = Visibility.Hidden;
        public Visibility ShowLeg3Info
        {
            get => _ShowLeg3Info;
            set
            {
                if (_ShowLeg3Info == value)
                    return;
                _ShowLeg3Info = value;
                OnPropertyChanged(nameof(ShowLeg3Info));
            }
        }

        private Visibility _ShowLeg4Info = Visibility.Hidden;
        public Visibility ShowLeg4Info
        {
            get => _ShowLeg4Info;
            set
            {
                if (_ShowLeg4Info == value)
                    return;
                _ShowLeg4Info = value;
                OnPropertyChanged(nameof(ShowLeg4Info));
            }
        }
        /// <summary>
        /// Returns null only for null input, otherwise a new item. Fields that are always present
        /// are copied directly. Optional protobuf fields are copied only when their
        /// `ShouldSerialize` method reports them as set, so unset fields keep the `OrderHistItem`
        /// defaults.
        /// </summary>
        internal static OrderHistItem GetOrderHistItem(SafBroadcastParams orderParams)
        {
            if (orderParams == null)
                return null;

            ScripData scripData = null;

            OrderHistItem pItem = new OrderHistItem();

            // Passes this record's Noren timestamp and nanoseconds to a static method of
            // `OrderHistItem` before the item's own fields are filled.
            OrderHistItem.RegUpdateTime(orderParams.NorenTimeStamp, orderParams.NorenNsecs);

            pItem.OrderNum = orderParams.NorenOrdNum.ToString();
            pItem.KidId = orderParams.NorenKidId;
            pItem.TradingSymbol = orderParams.TradingSymbol;
            pItem.SpreadTrdSymbol = orderParams.SpreadTradingSymbol;
            pItem.Exchange = orderParams.ExchSeg;
            pItem.Token = orderParams.Token;
            pItem.Product = EquitySipPluginStores.uftactions.GetProdUiAliasName(orderParams.Product);
            pItem.PriceType = orderParams.PriceType;
            pItem.CustFirm = orderParams.CustFirm;
            pItem.PCode = orderParams.ParticId;
            pItem.OrdDuration = orderParams.OrdDuration;
            pItem.Account = orderParams.AcctId;
            pItem.OrderStatus = ApiConstants.GetPluginDescription((OrderStatus)(orderParams.OrdStatus));
            pItem.User = orderParams.UserId;
            pItem.CurUser = orderParams.UserId;
            if (orderParams.ShouldSerializeFixRemarks())
                pItem.FixRemarks = orderParams.FixRemarks;
            if (orderParams.ShouldSerializeSpreadToken())
                pItem.DSToken = orderParams.SpreadToken;
            if (orderParams.ShouldSerializeExchSegAcctId())
                pItem.ExchAcId = orderParams.ExchSegAcctId;

            // Looks up scrip details by exchange and token. When the lookup succeeds, its
            // precision and token replace the values from the message. When it fails, `scripData`
            // stays null and every quantity and price conversion below receives null.
            if (pItem.scripData == null)
                pItem.scripData = EquitySipPluginStores.uftactions.GetScripInfoFrmToken(pItem.Exchange, pItem.Token);

            if (pItem.scripData != null)
            {
                scripData = pItem.scripData;
                pItem.PreciPoints = pItem.scripData.PreciPoints;
                pItem.Token = pItem.scripData.Token;
            }

            // Quantities and prices arrive as raw integers and are converted for display with the
            // looked-up scrip data. Prices go through the paisa-to-rupee conversion.
            pItem.Quantity = GeneralConvertor.GetDisplayQty.Invoke(orderParams.QtyToFill, scripData);
            pItem.Price = GeneralConvertor.ConvertPaisaToRupees(orderParams.PriceToFill, scripData);
            pItem.ReportType = ApiConstants.GetPluginDescription((OrderStatus)(orderParams.ReportType));
            // The displayed transaction type depends on both the raw code and the exchange.
            pItem.TransactionType = EquityUtils.GetUITransType.Invoke(orderParams.TransType, pItem.Exchange);
            pItem.NorenTimeStamp = EquityUtils.GetDateAndTimeFromLongV(orderParams.NorenTimeStamp, "");
            pItem.lNorenTimeStamp = EquityUtils.GetDateAndTimeFromLongV(orderParams.NorenTimeStamp, "");
            pItem.NorenNSec = orderParams.NorenNsecs.ToString();
            pItem.BrokerId = orderParams.BrokerId;
            pItem.RegionId = orderParams.Region;
            pItem.PanNum = orderParams.PanNum;
            pItem.OrdSrc = orderParams.OrdSrc;
            // `curOrderText` copies `RejReason` whether or not it was set. `OrderText`, which
            // drives `IsRejected` and the rejection panel, is copied only when `RejReason` is
            // serialized.
            pItem.curOrderText = orderParams.RejReason;
            if (orderParams.ShouldSerializeFillTime())
                pItem.FillTime = orderParams.FillTime;
            if (orderParams.ShouldSerializeExchTimeStamp())
            {
                pItem.ExchTimeStamp = EquityUtils.GetDateAndTimeFromLongV(orderParams.ExchTimeStamp, "");
                pItem.lExchTimeStamp = EquityUtils.GetDateAndTimeFromLongV(orderParams.ExchTimeStamp, "");
            }
            if (orderParams.ShouldSerializeRejReason())
                pItem.OrderText = orderParams.RejReason;
            if (orderParams.ShouldSerializeGuiStatus())
                pItem.UIStatus = ApiConstants.GetPluginDescription((OrderStatus)(orderParams.GuiStatus));
            if (orderParams.ShouldSerializeExchOrdNum())
                pItem.ExchOrderNumber = orderParams.ExchOrdNum;
            if (orderParams.ShouldSerializeDiscQty())
                pItem.DiscQty = GeneralConvertor.GetDisplayQty.Invoke(orderParams.DiscQty, scripData);
            if (orderParams.ShouldSerializeMktProtection())
                pItem.MktProtPerc = orderParams.MktProtection;
            if (orderParams.ShouldSerializeTriggerPrice())
                pItem.TriggerPrice = GeneralConvertor.ConvertPaisaToRupees(orderParams.TriggerPrice, scripData);
            if (orderParams.ShouldSerializeBlPrice())
                pItem.StopPrice = GeneralConvertor.ConvertPaisaToRupees(orderParams.BlPrice, scripData);
            if (orderParams.ShouldSerializeBpPrice())
                pItem.ProfitPrice = GeneralConvertor.ConvertPaisaToRupees(orderParams.BpPrice, scripData);
            if (orderParams.ShouldSerializeTrailingPrice())
                pItem.TrailingPrice = GeneralConvertor.ConvertPaisaToRupees(orderParams.TrailingPrice, scripData);
            if (orderParams.ShouldSerializeExchUserId())
                pItem.ExchUserId = orderParams.ExchUserId;
            if (orderParams.ShouldSerializeFillQty())
                pItem.FillQty = GeneralConvertor.GetDisplayQty.Invoke(orderParams.FillQty, scripData);
            if (orderParams.ShouldSerializeCancelledQty())
                pItem.CancelQty = GeneralConvertor.GetDisplayQty.Invoke(orderParams.CancelledQty, scripData);
            if (orderParams.ShouldSerializeFillAvgPrice())
                pItem.FillAvgPrice = GeneralConvertor.ConvertPaisaToRupees(orderParams.FillAvgPrice, scripData);
            if (orderParams.ShouldSerializeFillPrice())
                pItem.FillPrice = GeneralConvertor.ConvertPaisaToRupees(orderParams.FillPrice, scripData);
            if (orderParams.ShouldSerializeExchNsecs())
                pItem.NorenExchNSec = orderParams.ExchNsecs.ToString();
            if (orderParams.ShouldSerializeSnoNorenOrdNum())
                pItem.SnoNorenOrdNum = orderParams.SnoNorenOrdNum.ToString();
            if (orderParams.ShouldSerializeSnoOrdType())
                pItem.SnoOrderType = orderParams.SnoOrdType.ToString();
            if (orderParams.ShouldSerializeOrdRemarks())
                pItem.OrdRemarks = orderParams.OrdRemarks;
            if (orderParams.ShouldSerializeInteropExchSeg())
                pItem.InteropExchSeg = orderParams.InteropExchSeg;
            if (orderParams.ShouldSerializeRejBy())
                pItem.RejBy = orderParams.RejBy;
            // A present source user overrides `CurUser`, which defaulted to `UserId` above.
            if (orderParams.ShouldSerializeSrcUserId())
            {
                pItem.ModifiedBy = orderParams.SrcUserId;
                pItem.CurUser = orderParams.SrcUserId;
            }
            // Order matters here. When `MinRedemFlag` is present it overwrites this result. For
            // example, `Amo` true with `MinRedemFlag` false first gives `UI_PRE_AMO`, then empty.
            // Both true gives `UI_AMO`. Without `MinRedemFlag` the `UI_PRE_AMO` value remains.
            if (orderParams.ShouldSerializeAmo())
                pItem.IsAmoOrder = orderParams.Amo ? UI_PRE_AMO : string.Empty;
            if (orderParams.ShouldSerializeMinRedemFlag())
                pItem.IsAmoOrder = (orderParams.MinRedemFlag && orderParams.Amo) ? UI_AMO : string.Empty;
            if (orderParams.ShouldSerializeTotalFillQty())
                pItem.TotalFillQty = GeneralConvertor.GetDisplayQty.Invoke(orderParams.TotalFillQty, scripData);
            if (orderParams.ShouldSerializeExchUserInfo())
                pItem.ExchUserInfo = orderParams.ExchUserInfo.ToString();
            if (orderParams.ShouldSerializeClOrdId())
                pItem.GuiID = orderParams.ClOrdId;
            if (orderParams.ShouldSerializeOrgClOrdId())
                pItem.OrgGuiID = orderParams.OrgClOrdId;
            // For source "TO" the basket id is stored as `GTTOrdId`, otherwise as `BasketOrdId`.
            // Because `IsBasketOrder` below tests only `BasketOrdId`, a "TO" record is never
            // marked as a basket order.
            if (orderParams.OrdSrc == "TO")
            {
                if (orderParams.ShouldSerializeBasketOrderId())
                    pItem.GTTOrdId = orderParams.BasketOrderId.ToString();
            }
            else
            {
                if (orderParams.ShouldSerializeBasketOrderId())
                    pItem.BasketOrdId = orderParams.BasketOrderId.ToString();
            }
            if (orderParams.ShouldSerializeLineOrderId())
                pItem.LineOrdId = orderParams.LineOrderId.ToString();
            if (orderParams.ShouldSerializeSubLineOrderId())
                pItem.SubLineOrdId = orderParams.SubLineOrderId.ToString();
            if (orderParams.ShouldSerializeAuNum())
                pItem.auctionNum = orderParams.AuNum.ToString();

            if (orderParams.ShouldSerializeAlgoId())
                pItem.AlgoId = orderParams.AlgoId;
            if (orderParams.ShouldSerializeAlgoCategory())
                pItem.AlgoCat = orderParams.AlgoCategory;
            if (orderParams.ShouldSerializeLocId())
                pItem.LocationId = orderParams.LocId.ToString();
            if (orderParams.ShouldSerializeAlgoName())
                pItem.AlgoName = orderParams.AlgoName;

            if (orderParams.ShouldSerializeNorenOrgTimeStamp())
                pItem.NorenOrgTimeStamp = EquityUtils.GetDateAndTimeFromLongV(orderParams.NorenOrgTimeStamp, "");
            if (orderParams.ShouldSerializeUiDevCode())
                pItem.uiDevcode = orderParams.UiDevCode;
            
            if (!string.IsNullOrEmpty(pItem.BasketOrdId))
                pItem.IsBasketOrder = true;
            else
                pItem.IsBasketOrder = false;

            // Computed after both display quantities are set. For example, a quantity of 100 with
            // 40 filled gives 60. If `TotalFillQty` was absent, its default is subtracted.
            pItem.UnfilledSize = pItem.Quantity - pItem.TotalFillQty;

            if (orderParams.ShouldSerializeNoOfInstalments())
                pItem.NoOfinst = orderParams.NoOfInstalments.ToString();
            // True only when `OrderText` contains non-whitespace text. An item whose `RejReason`
            // was absent is therefore never flagged as rejected.
            pItem.IsRejected = !string.IsNullOrWhiteSpace(pItem.OrderText);
            if (orderParams.ShouldSerializeBlockDeal())
                pItem.IsBlockDeal = orderParams.BlockDeal;
            return pItem;
        }

        /// <summary>
        /// Runs once per response chunk. `Dispatcher.Invoke` executes the delegate synchronously on
        /// the UI thread, so bound collections and properties change on the thread that owns them,
        /// and the calling thread waits until the chunk has been processed.
        /// </summary>
        public void OnGetOrderHistory(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                if (!IsEndofResp)
                {
                    // Each non-final chunk carries one serialized record. A payload that
                    // deserializes to null is skipped without affecting the data flag.
                    var safHistoryParams = EquityUtils.ProtoDeSerializer<SafBroadcastParams>(Payload);
                    if (safHistoryParams != null)
                    {
                        AddToOrdHistoryList(safHistoryParams);
                    }
                }
                else
                {
                    // The final chunk only produces output when `CheckForErrCode` returns true for
                    // its payload. Otherwise the response ends without any message or window.
                    if (EquityUtils.CheckForErrCode(Payload))
                    {
                        // No record matched the current symbol since `SetTradingSymbol`, so the
                        // user gets both a log entry and a warning box.
                        if (!bIsDataPresent)
                        {
                            string strMessage = "no data";
                            EquitySipPluginStores.uftactions.AddLog(strMessage, string.Empty, LogMsgType.Alert);
                            EquitySipPluginStores.uftactions.ShowMessageBox(null, "Error", strMessage, IconType.Warning);
                        }
                        else
                        {
                            // The window is created once, stored in a shared static field, and
                            // reused by later requests instead of being rebuilt.
                            if (EquitySipPluginStores._winOrdHistWindow == null)
                                EquitySipPluginStores._winOrdHistWindow = new OrderHistoryWindow();
                            EquitySipPluginStores.uftactions.InvokeWindow(EquitySipPluginStores._winOrdHistWindow, false, null);
                            EquitySipPluginStores.NorenApi.Noren_AddToLog("Response received for Get Order History", "");
                        }
                    }
                }
            });
        }
    }
}
