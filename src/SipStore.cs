/*
 * Keeps the client-side view of equity SIPs: two bindable lists of rows for open and closed SIPs,
 * and a map from SIP id to the rows built for that SIP, one row per scrip in its basket.
 * AddUpdateEquitySipItems is the entry point for incoming SIPDetails. A new id creates rows and
 * inserts them at the top of the open or closed list, while a known id has its existing rows
 * updated in place. The Add and Update helpers copy only the proto fields whose ShouldSerialize
 * check passes, format dates and derive a status. The removal methods drop a SIP's rows from both
 * lists and the map together, and InvokeSipOrderHistory resets the shared order-history view model
 * before requesting history through ReqHandler.
 */
using System.Collections.Generic;

using DevExpress.Xpf.Core;

using OmsProtos;
using NorenPlugin;
using static EquitySipPlugin.EquitySipConstants;

namespace EquitySipPlugin
{
    public class SipStore
    {
        /// <summary>
        /// These lists are static, so every SipStore instance shares them, and each constructor
        /// call replaces them with new empty collections. Code still holding the old collections
        /// will not see later changes.
        /// </summary>
        public static ObservableCollectionCore<EquitySIPItems> SipItemsList { get; set; }
        public static ObservableCollectionCore<EquitySIPItems> CloseSipItemsList { get; set; }
        
        /// <summary>
        /// The key is the SIP id as decimal text. The value is the rows created for that SIP, one
        /// per basket scrip; these are the same objects that sit in SipItemsList or
        /// CloseSipItemsList.
        /// </summary>
        public Dictionary<string, List<EquitySIPItems>> SipItemsMap;

        /// <summary>
        /// Within this class this map is only created and cleared.
        /// </summary>
        public Dictionary<string, EquityScripItems> SipScripItemsMap;

        public SipStore()
        {
            SipItemsList = new ObservableCollectionCore<EquitySIPItems>();
            CloseSipItemsList = new ObservableCollectionCore<EquitySIPItems>();
            SipItemsMap = new Dictionary<string, List<EquitySIPItems>>();
            SipScripItemsMap = new Dictionary<string, EquityScripItems>();

        }

        /// <summary>
        /// Removes a SIP's rows from both lists, since a row may sit in either, after emptying each
        /// row's ScripData. An unknown id does nothing.
        /// </summary>
        public void DeleteSpecificSip(string sipid)
        {
            if (SipItemsMap.ContainsKey(sipid))
            {
                foreach (EquitySIPItems item in SipItemsMap[sipid])
                {
                    if (item.ScripData != null && (item.ScripData.Count > 0))
                    {
                        item.ScripData.Clear();
                    }
                    SipItemsList.Remove(item);
                    CloseSipItemsList.Remove(item);
                }
                SipItemsMap.Remove(sipid);
            }
        }

        /// <summary>
        /// Empties both lists and both maps. The Count checks only skip Clear on collections that
        /// are already empty.
        /// </summary>
        public void CleartSipStore()
        {
            if (SipItemsList.Count > 0)
                SipItemsList.Clear();

            if (CloseSipItemsList.Count > 0)
                CloseSipItemsList.Clear();

            if (SipItemsMap.Count > 0)
                SipItemsMap.Clear();

            if (SipScripItemsMap.Count > 0)
                SipScripItemsMap.Clear();
        }

        /// <summary>
        /// Returns the list stored in the map itself, so changes to it change the store. An unknown
        /// id gives null.
        /// </summary>
        public List<EquitySIPItems> GetEquitySipItems(string sipid)
        {
            if (SipItemsMap.ContainsKey(sipid))
            {
                return SipItemsMap[sipid];
            }
            return null;
        }

        /// <summary>
        /// Same as DeleteSpecificSip, but each row's ScripData is left untouched.
        /// </summary>
        public void DeleteInvalidData(string sipid)
        {
            if (SipItemsMap.ContainsKey(sipid))
            {
                foreach (EquitySIPItems item in SipItemsMap[sipid])
                {
                    SipItemsList.Remove(item);
                    CloseSipItemsList.Remove(item);
                }
                SipItemsMap.Remove(sipid);
            }
        }

        /// <summary>
        /// IsClosedOrder only picks the target list when a SIP is first seen. Updates to a known
        /// SIP leave its rows in whichever list already holds them.
        /// </summary>
        public void AddUpdateEquitySipItems(SIPDetails SipData,bool IsClosedOrder=false)
        {
            EquitySIPItems SipItem = null;
            List<EquitySIPItems> EquitySipData = new List<EquitySIPItems>();

            // The lookup key is _Internal.Sipid as text, matching the key written by the Add
            // branch below.
            if (SipItemsMap.ContainsKey(SipData._Internal.Sipid.ToString()))
            {
                EquitySipData = SipItemsMap[SipData._Internal.Sipid.ToString()];
                foreach (EquitySIPItems item in EquitySipData)
                {
                    // Rows and basket scrips are matched on exchange segment and token joined as
                    // "exchange|token". A scrip with no matching row is not added, and a row with
                    // no matching scrip keeps its old quantity and price.
                    string itemKey = item.Exchange + "|" + item.Token;
                    // SIP-level fields are refreshed on every row, because each row repeats them.
                    UpdateEquitySipItems(item, SipData);
                    foreach (SIPBasket scrip in SipData.Scrips)
                    {
                        string scripKey = scrip.ExchSeg + "|" + scrip.Token;
                        if(itemKey.Equals(scripKey))
                        {
                            UpdateEquityScripItems(item, scrip);
                        }
                    }
 
                }
            }
            else
            {
                // A new SIP gets one row per scrip, each carrying both the SIP-level fields and
                // that scrip's fields. An empty Scrips list still stores an empty entry in the
                // map.
                foreach (SIPBasket scrip in SipData.Scrips)
                {
                    SipItem = new EquitySIPItems();
                    AddEquitySipItems(SipItem, SipData);
                    AddEquityScripItems(SipItem, scrip);
                    EquitySipData.Add(SipItem);
                    if (IsClosedOrder)
                    {
                        // Inserting at index 0 puts the newest rows on top, so a basket with
                        // scrips A then B shows B above A.
                        CloseSipItemsList.Insert(0,SipItem);
                    }
                    else
                    {
                        SipItemsList.Insert(0,SipItem);
                    }
                }
                // Dictionary.Add throws on a duplicate key, but the ContainsKey branch above sends
                // known ids elsewhere.
                SipItemsMap.Add(SipData._Internal.Sipid.ToString(), EquitySipData);
            }
        }

        /// <summary>
        /// Fills a fresh row. Every field is guarded by its ShouldSerialize check, so a field
        /// absent from the message keeps the row's default.
        /// </summary>
        public void AddEquitySipItems(EquitySIPItems SipItem, SIPDetails SipData)
        {

            if (SipData.ShouldSerializeAcctId())
            {
                SipItem.AccId = SipData.AcctId;
            }
            if (SipData.ShouldSerializeUserId())
            {
                SipItem.UserId = SipData.UserId;
            }
            if (SipData.ShouldSerializeBrokerId())
            {
                SipItem.BrokerId = SipData.BrokerId;
            }
            
            if (SipData.ShouldSerializeRegDate())
            {
                SipItem.lRegDate = SipData.RegDate;
                // lRegDate keeps the raw value, and RegDate holds a display form converted to the
                // current time zone. UpdateEquitySipItems formats RegDate differently and does not
                // refresh lRegDate.
                SipItem.RegDate = EquityUtils.GetTimeCurrentTimeZone(GeneralConvertor.GetLongValue(SipData.RegDate.ToString()));
            }
            if (SipData.ShouldSerializeStartDate())
            {
                // The start is stored twice: as a date-and-time value from GeneralConvertor and as
                // a separate form from EquityUtils.
                SipItem.StartDateTime = GeneralConvertor.GetDateAndTimeFromUnixTime(GeneralConvertor.GetULongValue(SipData.StartDate.ToString()), string.Empty);
                SipItem.StartDate = EquityUtils.GetDateAndTimeFromUnixTime(GeneralConvertor.GetLongValue(SipData.StartDate.ToString()));
            }
            if (SipData.ShouldSerializeEndPeriod())
            {
                SipItem.EndPeriod = SipData.EndPeriod;
            }
            if (SipData.ShouldSerializeFrequency())
            {
                SipItem.Frequency = GetFreqName(SipData.Frequency);
            }
            if (SipData.ShouldSerializeSipName())
            {
                SipItem.SipName = SipData.SipName;
            }
            if (SipData._Internal != null)
            {
                if (SipData._Internal.ShouldSerializeSipid())
                {
                    SipItem.SIPId = SipData._Internal?.Sipid.ToString();
                }
                if (SipData._Internal.ShouldSerializeDueDate())
                {
                    SipItem.lDueDate = SipData._Internal.DueDate;
                    SipItem.DueDate = EquityUtils.GetDateAndTimeFromUnixTime(GeneralConvertor.GetLongValue(SipData._Internal.DueDate.ToString()));
                }
                if (SipData._Internal.ShouldSerializeExecDate())
                {
                    SipItem.lExecDate = SipData._Internal.ExecDate;
                    SipItem.ExecDate = EquityUtils.GetDateAndTimeFromUnixTime(GeneralConvertor.GetLongValue(SipData._Internal.ExecDate.ToString()));
                }
                if (SipData._Internal.ShouldSerializePrevExecDate())
                {
                    SipItem.lPrevexecdate = SipData._Internal.PrevExecDate;
                    SipItem.Prevexecdate = EquityUtils.GetDateAndTimeFromUnixTime(GeneralConvertor.GetLongValue(SipData._Internal.PrevExecDate.ToString()));
                }
                if (SipData._Internal.ShouldSerializePeriod())
                {
                    // Period is EndPeriod minus the internal Period, e.g. 12 - 4 = 8, and it
                    // drives the status decision below.
                    SipItem.Period = SipData.EndPeriod - SipData._Internal.Period;
                }

                // An active SIP is PAUSED when the paused flag is set, otherwise ACTIVE. An
                // inactive SIP, or one without the flag, is CANCELLED when the difference above is
                // nonzero and EXPIRED when it is zero, e.g. 12 - 12 = 0 gives EXPIRED. If
                // _Internal has no Period, the row's existing Period decides.
                if (SipData._Internal.ShouldSerializeActive() && SipData._Internal.Active)
                {
                    SipItem.Status = (SipData._Internal.ShouldSerializePaused() && SipData._Internal.Paused) ? PAUSED : ACTIVE;
                }
                else
                {
                    if (SipItem.Period != 0)
                    {
                        SipItem.Status = CANCELLED;
                    }
                    else
                    {
                        SipItem.Status = EXPIRED;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the four SIPFrequency values to display names. Any other number yields an empty
        /// string.
        /// </summary>
        public string GetFreqName(int freq)
        {
            switch (freq)
            {
                case (int)SIPFrequency.Daily:
                    return "Daily";
                case (int)SIPFrequency.Weekly:
                    return "Weekly";
                case (int)SIPFrequency.Fortnightly:
                    return "Fortnightly";
                case (int)SIPFrequency.Monthly:
                    return "Monthly";
            }
            return string.Empty;
        }
        /// <summary>
        /// Refreshes a known row from a newer SIPDetails. Account, user, broker, name and SIP id
        /// are not touched. Dates use the GeneralConvertor form instead of the EquityUtils form
        /// used when the row was created, apart from the start, which keeps both.
        /// </summary>
        public void UpdateEquitySipItems(EquitySIPItems SipItem, SIPDetails SipData)
        {
            if (SipData.ShouldSerializeRegDate())
            {
                SipItem.RegDate = GeneralConvertor.GetDateAndTimeFromUnixTime(GeneralConvertor.GetULongValue(SipData.RegDate.ToString()), string.Empty);
            }
            if (SipData.ShouldSerializeStartDate())
            {
                SipItem.StartDateTime = GeneralConvertor.GetDateAndTimeFromUnixTime(GeneralConvertor.GetULongValue(SipData.StartDate.ToString()), string.Empty);
                SipItem.StartDate = EquityUtils.GetDateAndTimeFromUnixTime(GeneralConvertor.GetLongValue(SipData.StartDate.ToString()));
            }
            if (SipData.ShouldSerializeEndPeriod())
            {
                SipItem.EndPeriod = SipData.EndPeriod;
            }
            if (SipData.ShouldSerializeFrequency())
            {
                SipItem.Frequency = GetFreqName(SipData.Frequency);
            }
            if (SipData._Internal != null)
            {
                if (SipData._Internal.ShouldSerializeDueDate())
                {
                    SipItem.lDueDate = SipData._Internal.DueDate;
                    SipItem.DueDate = GeneralConvertor.GetDateAndTimeFromUnixTime(GeneralConvertor.GetULongValue(SipData._Internal.DueDate.ToString()), string.Empty);
                }
                if (SipData._Internal.ShouldSerializeExecDate())
                {
                    SipItem.lExecDate = SipData._Internal.ExecDate;
                    SipItem.ExecDate = GeneralConvertor.GetDateAndTimeFromUnixTime(GeneralConvertor.GetULongValue(SipData._Internal.ExecDate.ToString()), string.Empty);
                }
                if (SipData._Internal.ShouldSerializePrevExecDate())
                {
                    SipItem.lPrevexecdate = SipData._Internal.PrevExecDate;
                    SipItem.Prevexecdate = GeneralConvertor.GetDateAndTimeFromUnixTime(GeneralConvertor.GetULongValue(SipData._Internal.PrevExecDate.ToString()), string.Empty);
                }
                if (SipData._Internal.ShouldSerializePeriod())
                {
                    SipItem.Period = SipData.EndPeriod - SipData._Internal.Period;
                }

                // Same status rule as in AddEquitySipItems, applied to the Period just updated.
                if (SipData._Internal.ShouldSerializeActive() && SipData._Internal.Active)
                {
                    SipItem.Status = (SipData._Internal.ShouldSerializePaused() && SipData._Internal.Paused) ? PAUSED : ACTIVE;
                }
                else
                {
                    if (SipItem.Period != 0)
                    {
                        SipItem.Status = CANCELLED;
                    }
                    else
                    {
                        SipItem.Status = EXPIRED;
                    }
                }
            }

        }

        /// <summary>
        /// Copies one basket scrip into a row and resolves its product alias and scrip info through
        /// uftactions.
        /// </summary>
        public void AddEquityScripItems(EquitySIPItems ScripItem, SIPBasket SipScrip)
        {
            ScripItem.Exchange = SipScrip.ExchSeg;
            ScripItem.TrdSym = SipScrip.TradingSymbol;
            ScripItem.Token = SipScrip.Token;

            if (SipScrip.ShouldSerializeQtyToFill())
            {
                ScripItem.Qty = SipScrip.QtyToFill.ToString();
                ScripItem.IsQty = true;
                ScripItem.IsAmount = false;
            }
            ScripItem.Product = EquitySipPluginStores.uftactions.GetProdUiAliasName(SipScrip.Product);
            // PriceToFill is checked after QtyToFill, so when both are present the row ends as an
            // amount entry with IsAmount true and IsQty false.
            if (SipScrip.ShouldSerializePriceToFill())
            {
                // The price is stored after passing through ConvertPaisaToRupees.
                ScripItem.Price = GeneralConvertor.ConvertPaisaToRupees(SipScrip.PriceToFill);
                ScripItem.IsQty = false;
                ScripItem.IsAmount = true;
            }
            ScripItem.scripinfo = EquitySipPluginStores.uftactions.GetScripInfoFrmToken(SipScrip.ExchSeg, SipScrip.Token);

        }

        /// <summary>
        /// Updates only the quantity or price and their flags. Exchange, symbol, token, product and
        /// scrip info stay as first set, and a price still overrides a quantity.
        /// </summary>
        public void UpdateEquityScripItems(EquitySIPItems ScripItem, SIPBasket SipScrip)
        {
            if (SipScrip.ShouldSerializeQtyToFill())
            {
                ScripItem.Qty = SipScrip.QtyToFill.ToString();
                ScripItem.IsQty = true;
                ScripItem.IsAmount = false;
            }
            if (SipScrip.ShouldSerializePriceToFill())
            {
                ScripItem.Price = GeneralConvertor.ConvertPaisaToRupees(SipScrip.PriceToFill);
                ScripItem.IsQty = false;
                ScripItem.IsAmount = true;
            }

        }
        /// <summary>
        /// Overload for EquityScripItems with the same field mapping and the same
        /// price-over-quantity precedence as the EquitySIPItems version.
        /// </summary>
        public void AddEquityScripItems(EquityScripItems ScripItem, SIPBasket SipScrip)
        {
            ScripItem.Exchange = SipScrip.ExchSeg;
            ScripItem.TrdSym = SipScrip.TradingSymbol;
            ScripItem.Token = SipScrip.Token;

            if (SipScrip.ShouldSerializeQtyToFill())
            {
                ScripItem.Qty = SipScrip.QtyToFill.ToString();
                ScripItem.IsQty = true;
                ScripItem.IsAmount = false;
            }
            ScripItem.Product = EquitySipPluginStores.uftactions.GetProdUiAliasName(SipScrip.Product);
            if (SipScrip.ShouldSerializePriceToFill())
            {
                ScripItem.Price = GeneralConvertor.ConvertPaisaToRupees(SipScrip.PriceToFill);
                ScripItem.IsQty = false;
                ScripItem.IsAmount = true;
            }
            ScripItem.scripinfo = EquitySipPluginStores.uftactions.GetScripInfoFrmToken(SipScrip.ExchSeg, SipScrip.Token);
        }
        /// <summary>
        /// Overload of the update above for EquityScripItems, with the same precedence.
        /// </summary>
        public void UpdateEquityScripItems(EquityScripItems ScripItem, SIPBasket SipScrip)
        {
            if (SipScrip.ShouldSerializeQtyToFill())
            {
                ScripItem.Qty = SipScrip.QtyToFill.ToString();
                ScripItem.IsQty = true;
                ScripItem.IsAmount = false;
            }
            if (SipScrip.ShouldSerializePriceToFill())
            {
                ScripItem.Price = GeneralConvertor.ConvertPaisaToRupees(SipScrip.PriceToFill);
                ScripItem.IsQty = false;
                ScripItem.IsAmount = true;
            }
        }

        /// <summary>
        /// Rejects an empty id or trading symbol with a warning box. Otherwise it reuses the one
        /// shared OrderHistoryViewModel, creating it on first use, and clears the previous history
        /// and sets the symbol before sending, so the reply fills a reset view.
        /// </summary>
        public static void InvokeSipOrderHistory(string SipId, string strTrdSymb)
        {
            if (string.IsNullOrEmpty(SipId) || string.IsNullOrEmpty(strTrdSymb))
            {
                EquitySipPluginStores.uftactions.ShowMessageBox(null, "SIP", "Invalid SIP Id!", ApiConstants.IconType.Warning);
                return;
            }

            if (EquitySipPluginStores._viewOrderHistory == null)
            {
                EquitySipPluginStores._viewOrderHistory = new OrderHistoryViewModel();
            }

            EquitySipPluginStores._viewOrderHistory?.ClearPrevOrderHistory();
            EquitySipPluginStores._viewOrderHistory?.SetTradingSymbol(strTrdSymb);

            // The view model's OnGetOrderHistory is registered as the callback that receives the
            // SafBroadcastParams reply.
            ReqHandler.GetSipOrderHistory(EquitySipPluginStores._viewOrderHistory.OnGetOrderHistory, SipId);
        }
    }
}
