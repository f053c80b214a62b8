/*
 * Backs the window that builds an equity SIP basket and sends it to the order server, either as a
 * new plan or as a change to an existing one. The constructor fills the exchange, frequency and
 * invest-type lists, and SetTargetWin must run before any method that touches window controls.
 * Scrips are added, edited or removed through AddScripsToBasket, LoadModifyScripItem and
 * DeleteSelectedScrip. These keep SipScripItemsList, EquityScripMap (keyed "Exchange|Token") and
 * the running TotalAmount, TotalQty and NoOfContract in step. PlaceSipBasket validates the form,
 * builds one SIPDetails message and sends it. The response handlers run on the UI dispatcher and
 * refresh the SIP store by requesting the plan's details again.
 */
using FontAwesome.WPF;
using NorenPlugin;
using static NorenPlugin.ApiConstants;
using static EquitySipPlugin.EquitySipConstants;
using OmsProtos;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace EquitySipPlugin
{
    /// <summary>
    /// Holds the inputs for one scrip as well as the basket being assembled. Each property setter
    /// raises a change notification only when the new value differs from the stored one.
    /// </summary>
    public class CreateEquitySipViewModel : BaseViewModel
    {
        /// <summary>
        /// Window this model drives directly. Only OnScripSelection checks it for null; every other
        /// method that uses it assumes SetTargetWin has already run.
        /// </summary>
        private CreateEquitySipWin targetwin;

        /// <summary>
        /// Frequency names copied into EnabledFreq by the constructor. The array is static, so
        /// every instance shares it.
        /// </summary>
        public static string[] StrFrequency = { "Daily", "Weekly", "Fortnightly", "Monthly" };

#region Public Variables

        /// <summary>
        /// Backing fields declared public are written without raising change notifications; only
        /// writes through the matching properties notify the UI.
        /// </summary>
        public FontAwesomeIcon _createButtonicon = FontAwesomeIcon.PlusCircle;
        public string _AccountId = string.Empty;
        public int _noofcontract;
        public double _totamount;
        private RelayCommand _cmdAddScripsToBasket;
        /// <summary>
        /// Bound command that runs AddScripsToBasket. The notification string matches the
        /// property's own spelling.
        /// </summary>
        public RelayCommand cmdAddScripsToBakset { get { return _cmdAddScripsToBasket; } set { if (Equals(_cmdAddScripsToBasket, value)) return; _cmdAddScripsToBasket = value; OnPropertyChanged("cmdAddScripsToBakset"); } }
        private RelayCommand _cmdPlaceSipBasket;
        public RelayCommand cmdPlaceSipBasket { get { return _cmdPlaceSipBasket; } set { if (Equals(_cmdPlaceSipBasket, value)) return; _cmdPlaceSipBasket = value; OnPropertyChanged("cmdPlaceSipBasket"); } }
        public FontAwesomeIcon CreateButtonicon { get { return _createButtonicon; } set { if (_createButtonicon == value) return; _createButtonicon = value; OnPropertyChanged("CreateButtonicon"); } }

        /// <summary>
        /// Number of basket rows, recomputed from SipScripItemsList.Count after each add, delete or
        /// load.
        /// </summary>
        public int NoOfContract { get { return _noofcontract; } set { if (_noofcontract == value) return; _noofcontract = value; OnPropertyChanged("NoOfContract"); } }
        /// <summary>
        /// Running sum of each basket item's Price as parsed by GeneralConvertor.GetDoubleValue.
        /// Every add, edit and delete adjusts it by that item's parsed value rather than
        /// recomputing the total.
        /// </summary>
        public double TotalAmount { get { return _totamount; } set { if (_totamount == value) return; _totamount = value; OnPropertyChanged("TotalAmount"); } }

        /// <summary>
        /// Index of basket items keyed by "Exchange|Token". It is used to reject a scrip already in
        /// the basket and to find the item to remove. Entries are added and removed together with
        /// SipScripItemsList.
        /// </summary>
        private Dictionary<string, EquitySIPItems> _equityScripMap;
        public Dictionary<string, EquitySIPItems> EquityScripMap { get { return _equityScripMap; } set { if (Equals(_equityScripMap, value)) return; _equityScripMap = value; OnPropertyChanged("EquityScripMap"); } }

        /// <summary>
        /// Last traded price per "Exchange|Token". OnScripSelection seeds it and OnWatchUpdate
        /// updates it, and AddScripsToBasket rejects an amount below a non-zero value.
        /// </summary>
        private Dictionary<string, double> _symbolLtpMap;
        public Dictionary<string, double> SymbolLTPMap { get { return _symbolLtpMap; } set { if (Equals(_symbolLtpMap, value)) return; _symbolLtpMap = value; OnPropertyChanged("SymbolLTPMap"); } }

        private ObservableCollection<EquitySIPItems> _sipScripItemsList;
        public ObservableCollection<EquitySIPItems> SipScripItemsList { get { return _sipScripItemsList; } set { if (Equals(_sipScripItemsList, value)) { return; } _sipScripItemsList = value; OnPropertyChanged("SipScripItemsList"); } }

        /// <summary>
        /// Row chosen in the basket grid; LoadModifyScripItem and DeleteSelectedScrip act on it.
        /// </summary>
        private EquitySIPItems _selectedItem;
        public EquitySIPItems SelectedItem { get { return _selectedItem; } set { if (Equals(_selectedItem, value)) { return; } _selectedItem = value; OnPropertyChanged("SelectedItem"); } }

        /// <summary>
        /// Basket item under edit. It is captured from SelectedItem when the entry area switches to
        /// Modify, so a later change of grid selection does not redirect the edit.
        /// </summary>
        private EquitySIPItems _modifyItem;
        public EquitySIPItems ModifyItem { get { return _modifyItem; } set { if (Equals(_modifyItem, value)) { return; } _modifyItem = value; OnPropertyChanged("ModifyItem"); } }

        /// <summary>
        /// Token of the currently selected scrip, handed back to the search box when the entry area
        /// returns to Place mode.
        /// </summary>
        private string _token;
        public string Token { get { return _token; } set { if (string.Equals(_token, value)) return; _token = value; OnPropertyChanged("Token"); } }

        /// <summary>
        /// Says whether the scrip entry fields add a new basket row (Place) or rewrite ModifyItem
        /// (Modify). This is separate from IsModify, which marks the whole plan as an existing one.
        /// </summary>
        public enum SIPOrderWinMode
        {
            Place,
            Modify,
        }

        public string _sipname;
        public string _windowtitle = "SIP Order";
        public string _selectedinvtype;
        public string _selecteprod;
        private string _exch;

        public long _qty;
        public long _totqty;
        public double _price;
        public List<string> _investlist;
        public bool _isamount = true;
        public bool _isqty = true;
        public DateTime _starteddate;
        public string _selectedfreq;
        public int _freq;
        public int _endperiod;
        private bool _allowModify = true;
        private bool _isCli = true;
        private bool _isPro;
        private bool _isInst;
        private bool _isModify;
        private List<string> _enabledFreq;
        private List<string> _enabledExch;

        public EquitySIPItems _currentsipitem;
        public bool _isscripitemmodify;

        public string SIPName { get { return _sipname; } set { if (string.Equals(_sipname, value)) { return; } _sipname = value; OnPropertyChanged("SIPName"); } }

        public string SelectedInvestType { get { return _selectedinvtype; } set { if (string.Equals(_selectedinvtype, value)) { return; } _selectedinvtype = value; OnPropertyChanged("SelectedInvestType"); } }

        public long Qty { get { return _qty; } set { if (_qty == value) { return; } _qty = value; OnPropertyChanged("Qty"); } }
        public double Price { get { return _price; } set { if (_price == value) { return; } _price = value; OnPropertyChanged("Price"); } }


        public DateTime StartDateSelected { get { return _starteddate; } set { if (DateTime.Equals(_starteddate, value)) { return; } _starteddate = value; OnPropertyChanged("StartDateSelected"); } }

        public string SelectedFreq { get { return _selectedfreq; } set { if (string.Equals(_selectedfreq, value)) { return; } _selectedfreq = value; OnPropertyChanged("SelectedFreq"); } }
        public string SelectedProduct { get { return _selecteprod; } set { if (string.Equals(_selecteprod, value)) { return; } _selecteprod = value; OnPropertyChanged("SelectedProduct"); } }
        /// <summary>
        /// A null value is dropped and leaves the previous exchange in place; any exception thrown
        /// while notifying is swallowed.
        /// </summary>
        public string Exchange { get { return _exch; } set { if (string.Equals(_exch, value)) { return; } if (value == null) return; try { _exch = value; OnPropertyChanged("Exchange"); } catch { } } }

        public List<string> InvestTypeList { get { return _investlist; } set { if (Equals(InvestTypeList, value)) { return; } _investlist = value; OnPropertyChanged("InvestTypeList"); } }

        /// <summary>
        /// Copied into SIPDetails.Frequency by PlaceSipBasket.
        /// </summary>
        public int Frequency { get { return _freq; } set { if (_freq == value) { return; } _freq = value; OnPropertyChanged("Frequency"); } }
        /// <summary>
        /// Number of periods the plan runs; ValidatePlaceFields rejects zero.
        /// </summary>
        public int EndPeriod { get { return _endperiod; } set { if (_endperiod == value) { return; } _endperiod = value; OnPropertyChanged("EndPeriod"); } }

        public List<string> EnabledFreq { get { return _enabledFreq; } set { if (Equals(_enabledFreq, value)) { return; } _enabledFreq = value; OnPropertyChanged("EnabledFreq"); } }
        public List<string> EnabledExch { get { return _enabledExch; } set { if (Equals(_enabledExch, value)) { return; } _enabledExch = value; OnPropertyChanged("EnabledExch"); } }
        public string AccountId { get { return _AccountId; } set { if (string.Equals(_AccountId, value)) { return; } _AccountId = value; OnPropertyChanged("AccountId"); } }
        public long TotalQty { get { return _totqty; } set { if (_totqty == value) { return; } _totqty = value; OnPropertyChanged("TotalQty"); } }
        public bool AllowModify { get { return _allowModify; } set { if (_allowModify == value) { return; } _allowModify = value; OnPropertyChanged("AllowModify"); } }
        public bool IsCli { get { return _isCli; } set { if (_isCli == value) { return; } _isCli = value; OnPropertyChanged("IsCli"); } }
        public bool IsPro { get { return _isPro; } set { if (_isPro == value) { return; } _isPro = value; OnPropertyChanged("IsPro"); } }
        public bool IsInst { get { return _isInst; } set { if (_isInst == value) { return; } _isInst = value; OnPropertyChanged("IsInst"); } }
        public string WindowTitle { get { return _windowtitle; } set { if (string.Equals(_windowtitle, value)) { return; } _windowtitle = value; OnPropertyChanged("WindowTitle"); } }
        public bool IsAmount { get { return _isamount; } set { if (_isamount == value) { return; } _isamount = value; OnPropertyChanged("IsAmount"); } }
        public bool IsQty { get { return _isqty; } set { if (_isqty == value) { return; } _isqty = value; OnPropertyChanged("IsQty"); } }

        /// <summary>
        /// True while an existing plan loaded by LoadModifyOrder is being edited. PlaceSipBasket
        /// then sends a modify request instead of a new one, and ResetCreateSIPUI clears the flag.
        /// </summary>
        public bool IsModify { get { return _isModify; } set { if (_isModify == value) { return; } _isModify = value; OnPropertyChanged("IsModify"); } }

        /// <summary>
        /// Plan being modified; its stored registration date, SIPId and internal dates are copied
        /// into the modify request.
        /// </summary>
        public EquitySIPItems CurrentSipItem { get { return _currentsipitem; } set { if (Equals(_currentsipitem, value)) { return; } _currentsipitem = value; OnPropertyChanged("CurrentSipItem"); } }
        public bool IsScripItemModify { get { return _isscripitemmodify; } set { if (_isscripitemmodify == value) { return; } _isscripitemmodify = value; OnPropertyChanged("IsScripItemModify"); } }
        /// <summary>
        /// Plain field, not a property, so changing it raises no notification.
        /// </summary>
        public SIPOrderWinMode WinMode;

        #endregion PublicVariables

        /// <summary>
        /// Creates the empty collections, then chooses the first exchange and the first invest type
        /// as defaults and wires the two commands.
        /// </summary>
        public CreateEquitySipViewModel()
        {
            EnabledFreq = new List<string>();
            EnabledExch = new List<string>();
            EquityScripMap = new Dictionary<string, EquitySIPItems>();
            SipScripItemsList = new ObservableCollection<EquitySIPItems>();
            InvestTypeList = new List<string>();
            SymbolLTPMap = new Dictionary<string, double>();
            EnabledFreq.AddRange(StrFrequency);

            EnabledExch.Add("NSE");
            EnabledExch.Add("BSE");

            cmdAddScripsToBakset = new RelayCommand(() => AddScripsToBasket());
            cmdPlaceSipBasket = new RelayCommand(() => PlaceSipBasket());
            if (EnabledExch.Count > 0)
            {
                Exchange = EnabledExch[0];
            }

            // Order matters: index 0 becomes the default here, and ResetCreateSIPUI picks it
            // again.
            InvestTypeList.Add(AMOUNT);
            InvestTypeList.Add(QUANTITY);
            SelectedInvestType = InvestTypeList[0];
        }
        /// <summary>
        /// Moves the selected basket row into the entry fields for editing. It switches to Modify
        /// mode (capturing ModifyItem), restores the exchange, the scrip and either the amount or
        /// the quantity, then runs OnScripSelection to seed the LTP and the Token.
        /// </summary>
        public void LoadModifyScripItem()
        {
            if (SelectedItem == null)
            {
                return;
            }
            SetBasketWindowMode(SIPOrderWinMode.Modify);

            Exchange = SelectedItem.Exchange;
            targetwin.ScripSearchBox.SetExchTrdSym(SelectedItem.scripinfo, false);

            // Only the field that matches the item's sizing is loaded; the other entry field keeps
            // whatever value it held before.
            if (SelectedItem.IsAmount)
            {
                SelectedInvestType = AMOUNT;
                Price = (GeneralConvertor.GetDoubleValue(SelectedItem.Price));
            }
            else
            {
                SelectedInvestType = QUANTITY;
                Qty = (GeneralConvertor.GetLongValue(SelectedItem.Qty));
            }

            targetwin.AddTxt.Text = "Modify";
            // Re-reads the scrip from the search box, so SymbolLTPMap has an entry for it and
            // Token reflects this item.
            OnScripSelection();
        }
        /// <summary>
        /// Fills the form from an existing plan. It copies the header fields, fetches the plan's
        /// scrips from the SIP store by SIPId, appends them to the basket and adds their parsed
        /// Price and Qty to the totals. It appends to whatever the list and totals already hold.
        /// </summary>
        public void LoadModifyOrder(EquitySIPItems SipItem)
        {
            string trdetails = string.Empty;

            CurrentSipItem = SipItem;
            SIPName = SipItem.SipName;
            SelectedFreq = SipItem.Frequency;
            // Convert.ToDateTime parses using the current culture and throws if StartDateTime
            // cannot be read.
            StartDateSelected = Convert.ToDateTime(SipItem.StartDateTime);
            EndPeriod = SipItem.EndPeriod;

            List<EquitySIPItems> SipScrips = EquitySipPluginStores._Sipstore.GetEquitySipItems(SipItem.SIPId);
            IsModify = true;
            foreach (EquitySIPItems equitySIPItems in SipScrips)
            {
                // Every loaded item is listed and counted in the totals, but only the first item
                // with a given Exchange|Token key is indexed in EquityScripMap.
                trdetails = equitySIPItems.Exchange + "|" + equitySIPItems.Token;
                if (EquityScripMap.ContainsKey(trdetails))
                {
                    SipScripItemsList.Add(equitySIPItems);
                    TotalAmount += (GeneralConvertor.GetDoubleValue(equitySIPItems.Price));
                    TotalQty += (GeneralConvertor.GetLongValue(equitySIPItems.Qty));
                }
                else
                {
                    SipScripItemsList.Add(equitySIPItems);
                    EquityScripMap.Add(trdetails, equitySIPItems);
                    TotalAmount += (GeneralConvertor.GetDoubleValue(equitySIPItems.Price));
                    TotalQty += (GeneralConvertor.GetLongValue(equitySIPItems.Qty));
                }
            }
            NoOfContract = SipScripItemsList.Count;

            WindowTitle = "Modify SIP Order";
            targetwin.PlacebtnTxt.Text = "Modify SIP";
            // The entry fields are cleared so the next scrip typed starts blank; the loaded
            // amounts live only in the basket rows.
            Price = 0;
            Qty = 0;
            CreateButtonicon = FontAwesomeIcon.Exchange;
            // The plan's account is shown in the client box, and the name box is disabled so the
            // loaded name cannot change.
            targetwin.ClientSearchBox.SetAccountId(SipItem.AccId, false, "");
            targetwin.SipNameTxt.IsEnabled = false;
        }
        /// <summary>
        /// Switches the scrip-entry area between adding and editing. It updates WinMode, the action
        /// caption and whether the exchange combo can be changed.
        /// </summary>
        public void SetBasketWindowMode(SIPOrderWinMode Mode)
        {
            switch (Mode)
            {
                case SIPOrderWinMode.Place:
                    WinMode = SIPOrderWinMode.Place;
                    targetwin.AddTxt.Text = "Add";
                    targetwin.ExchangeCombo.IsEnabled = true;
                    // Returning to Place reloads the search box with the current Exchange and
                    // Token.
                    targetwin.ScripSearchBox.SetExchTrdSym(Exchange, Token, true);
                    break;
                case SIPOrderWinMode.Modify:
                    WinMode = SIPOrderWinMode.Modify;
                    // The row under edit is fixed here, and AddScripsToBasket later writes into
                    // this same item.
                    ModifyItem = SelectedItem;
                    targetwin.AddTxt.Text = "Modify";
                    targetwin.ExchangeCombo.IsEnabled = false;
                    break;
            }
        }
        /// <summary>
        /// Sends the basket as one SIPDetails message once ValidatePlaceFields passes. It then
        /// resets the form and closes the window without waiting for the reply; the result arrives
        /// in OnPlaceSipResponse or OnModifySipResponse.
        /// </summary>
        public void PlaceSipBasket()
        {
            if (ValidatePlaceFields())
            {
                OmsProtos.SIPDetails sipDetailMsg = new OmsProtos.SIPDetails();

                if (!IsModify)
                {
                    // For a new plan, the registration time is now, as Unix seconds. The start
                    // date is the chosen day with its time dropped, passed through
                    // EquityUtils.GetConvertedTimeFromUTCToInd.
                    sipDetailMsg.RegDate = (ulong)((DateTimeOffset)DateTime.Now).ToUnixTimeSeconds();
                    // SpecifyKind with Unspecified strips any Local or Utc tag from the picked
                    // date before conversion.
                    sipDetailMsg.StartDate = EquityUtils.GetConvertedTimeFromUTCToInd(DateTime.SpecifyKind(StartDateSelected.Date, DateTimeKind.Unspecified));
                }
                sipDetailMsg.Frequency = Frequency;
                sipDetailMsg.EndPeriod = EndPeriod;
                sipDetailMsg.SipName = SIPName;
                sipDetailMsg.AcctId = targetwin.ClientSearchBox.GetSelectedClientId();
                sipDetailMsg.UserId = EquitySipPluginStores.uftactions.GetLoggedInUser();
                sipDetailMsg.BrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();

                foreach (EquitySIPItems sipscrips in SipScripItemsList)
                {
                    OmsProtos.SIPBasket basketDetailMsg = new OmsProtos.SIPBasket();
                    basketDetailMsg.ExchSeg = sipscrips.Exchange;
                    basketDetailMsg.Token = sipscrips.Token;
                    basketDetailMsg.TradingSymbol = sipscrips.TrdSym;
                    // Every scrip is sent with product PRODUCT_C; the Product string stored on the
                    // item is not sent.
                    basketDetailMsg.Product = PRODUCT_C;
                    // IsQty is tested first, so a scrip carries at most one of QtyToFill or
                    // PriceToFill. An item with neither flag set carries neither.
                    if (sipscrips.IsQty)
                    {
                        basketDetailMsg.QtyToFill = GeneralConvertor.GetLongValue(sipscrips.Qty);
                    }
                    else if (sipscrips.IsAmount)
                    {
                        // The amount string is converted to paise with the scrip's info passed
                        // along.
                        basketDetailMsg.PriceToFill = GeneralConvertor.ConvertRupeesToPaisa(sipscrips.Price, sipscrips.scripinfo);
                    }
                    sipDetailMsg.Scrips.Add(basketDetailMsg);
                }
                // A modification keeps the original registration date. It sends a start date only
                // when the picked date differs from the stored dd-MM-yyyy value. ParseExact yields
                // midnight and the comparison includes the time of day, so a picked date carrying
                // any time counts as a change.
                if (IsModify)
                {
                    sipDetailMsg.RegDate = CurrentSipItem.lRegDate;
                    if (StartDateSelected != DateTime.ParseExact(CurrentSipItem.StartDate, "dd-MM-yyyy", CultureInfo.InvariantCulture))
                    {
                        sipDetailMsg.StartDate = EquityUtils.GetConvertedTimeFromUTCToInd(DateTime.SpecifyKind(StartDateSelected.Date, DateTimeKind.Unspecified));
                    }
                    // The internal block identifies the plan by SIPId. It carries the stored due,
                    // execution and previous-execution dates unchanged, with Active set to true.
                    sipDetailMsg._Internal = new OmsProtos.SIPInternal();
                    sipDetailMsg._Internal.Sipid = GeneralConvertor.GetULongValue(CurrentSipItem.SIPId);
                    sipDetailMsg._Internal.DueDate = CurrentSipItem.lDueDate;
                    sipDetailMsg._Internal.ExecDate = CurrentSipItem.lExecDate;
                    sipDetailMsg._Internal.PrevExecDate = CurrentSipItem.lPrevexecdate;
                    sipDetailMsg._Internal.Active = true;
                    ReqHandler.PlaceModifySipBasket(OnModifySipResponse, sipDetailMsg);
                }
                else
                {
                    ReqHandler.PlaceSipBasket(OnPlaceSipResponse, sipDetailMsg);
                }

                // The form is reset and the window closed right after sending, so the response
                // handlers cannot rely on any form state.
                ResetCreateSIPUI();
                targetwin.Close();
            }
        }
        /// <summary>
        /// Adds the scrip in the entry fields to the basket, or in Modify mode rewrites ModifyItem
        /// in place. Totals are adjusted by subtracting the item's old parsed Price and Qty and
        /// adding the new ones. The method ends by returning to Place mode unless validation or the
        /// LTP check returns early.
        /// </summary>
        public void AddScripsToBasket()
        {
            ScripData scripdata = null;
            EquitySIPItems sipItem = null;
            string tdetails = string.Empty;
            string symbolexchkey = string.Empty;

            if (ValidateUIEntry() == false)
            {
                return;
            }
            scripdata = targetwin.ScripSearchBox.GetSelectedScrip();
            // Key format shared with EquityScripMap and SymbolLTPMap; for example, exchange NSE
            // with token 22 gives "NSE|22".
            symbolexchkey = scripdata.Exchange + "|" + scripdata.Token;
            if (WinMode == SIPOrderWinMode.Modify)
            {
                sipItem = ModifyItem;
                if (IsAmount)
                {
                    // An amount is rejected when the LTP is known, non-zero and above it. For
                    // example, LTP 250 with amount 200 shows the warning and leaves the item
                    // untouched, while an LTP of 0 skips the check.
                    if (SymbolLTPMap.ContainsKey(symbolexchkey) && SymbolLTPMap[symbolexchkey] != 0 && Price < SymbolLTPMap[symbolexchkey])
                    {
                        targetwin.PriceTxt.Focus();
                            EquitySipPluginStores.uftactions.ShowMessageBox(null, "SIP", "Amount should be greater than LTP " + SymbolLTPMap[symbolexchkey].ToString(), ApiConstants.IconType.Warning);
                        return;
                    }
                    // Old values are subtracted before the fields are overwritten, and the new
                    // ones are added back after both branches.
                    TotalAmount -= (GeneralConvertor.GetDoubleValue(sipItem.Price));
                    TotalQty -= (GeneralConvertor.GetLongValue(sipItem.Qty));
                    sipItem.Price = (Price.ToString());
                    sipItem.IsAmount = true;
                    sipItem.IsQty = false;
                    // Clearing the other field keeps the item purely amount-based.
                    sipItem.Qty = string.Empty;
                }
                // Tested after IsAmount, so if both flags are true the item ends up quantity-based
                // with an empty Price.
                if (IsQty)
                {
                    TotalAmount -= (GeneralConvertor.GetDoubleValue(sipItem.Price));
                    TotalQty -= (GeneralConvertor.GetLongValue(sipItem.Qty));
                    sipItem.Qty = (Qty.ToString());
                    sipItem.IsQty = true;
                    sipItem.IsAmount = false;
                    sipItem.Price = string.Empty;
                }
                TotalAmount += GeneralConvertor.GetDoubleValue(sipItem.Price);
                TotalQty += GeneralConvertor.GetLongValue(sipItem.Qty);
            }
            else
            {
                if (scripdata != null)
                {
                    tdetails = symbolexchkey;
                    // A key already in the map with a non-empty basket shows the duplicate
                    // warning, and nothing is added.
                    if (EquityScripMap.ContainsKey(tdetails))
                    {
                        if (SipScripItemsList.Count == 0)
                        {
                            SipScripItemsList.Add(sipItem);
                        }
                        else
                        {
                            targetwin.ScripSearchBox.Focus();
                                EquitySipPluginStores.uftactions.ShowMessageBox(null, "SIP", "Scrip Already Present", ApiConstants.IconType.Warning);
                        }
                    }
                    else
                    {
                        sipItem = new EquitySIPItems();
                        sipItem.Exchange = scripdata.Exchange;
                        sipItem.TrdSym = scripdata.TradingSymbol;
                        sipItem.Token = scripdata.Token;
                        // Quantity is applied before amount here, so if both flags are true the
                        // amount branch runs last and the item is marked amount-based.
                        if (IsQty)
                        {
                            sipItem.Qty = (Qty.ToString());
                            sipItem.IsQty = true;
                            sipItem.IsAmount = false;
                        }
                        sipItem.Product = "CAC";
                        if (IsAmount)
                        {
                            // Same LTP rule as in Modify mode. Failing it returns before anything
                            // is added to the list or the map.
                            if (SymbolLTPMap.ContainsKey(symbolexchkey) && SymbolLTPMap[symbolexchkey] != 0 && Price < SymbolLTPMap[symbolexchkey])
                            {
                                targetwin.PriceTxt.Focus();
                                    EquitySipPluginStores.uftactions.ShowMessageBox(null, "SIP", "Amount should be greater than LTP " + SymbolLTPMap[symbolexchkey].ToString(), ApiConstants.IconType.Warning);
                                return;
                            }
                            sipItem.Price = (Price.ToString());
                            sipItem.IsAmount = true;
                            sipItem.IsQty = false;
                        }
                        // The scrip info is kept for the later paise conversion and for reloading
                        // the search box when this row is edited.
                        sipItem.scripinfo = scripdata;
                        SipScripItemsList.Add(sipItem);
                        EquityScripMap.Add(tdetails, sipItem);
                        NoOfContract = SipScripItemsList.Count;
                        TotalAmount += GeneralConvertor.GetDoubleValue(sipItem.Price);
                        TotalQty += GeneralConvertor.GetLongValue(sipItem.Qty);
                    }
                }
            }

            SetBasketWindowMode(SIPOrderWinMode.Place);
        }
        /// <summary>
        /// Removes the row whose Exchange|Token key matches the selection. It subtracts the indexed
        /// item's parsed Price and Qty from the totals and drops the item from both the list and
        /// the map.
        /// </summary>
        public void DeleteSelectedScrip()
        {
            if (SelectedItem == null)
            {
                return;
            }
            EquitySIPItems item = null;

            String symbolkey = SelectedItem.Exchange + "|" + SelectedItem.Token;
            if (EquityScripMap.ContainsKey(symbolkey))
            {
                item = EquityScripMap[symbolkey];
                TotalAmount -= (GeneralConvertor.GetDoubleValue(item.Price));
                TotalQty -= (GeneralConvertor.GetLongValue(item.Qty));
                SipScripItemsList.Remove(item);
                EquityScripMap.Remove(symbolkey);
                // Re-raises notification for the list property in addition to the collection's own
                // change event.
                OnPropertyChanged("SipScripItemsList");
            }
            // Recounted even when the key was not found in the map.
            NoOfContract = SipScripItemsList.Count;
        }
        /// <summary>
        /// Checks the account, frequency, SIP name, start date text, a non-zero end period and a
        /// non-empty basket, in that order. It stops at the first failure and, except for the
        /// account and empty-basket checks, focuses the offending control before warning.
        /// </summary>
        public bool ValidatePlaceFields()
        {
            if (targetwin.ClientSearchBox.IsAccountIdSelected(targetwin) == false)
            {
                return false;
            }
            if (String.IsNullOrEmpty(SelectedFreq))
            {
                targetwin.FreqencyCombo.Focus();
                    EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Please Select Frequency", ApiConstants.IconType.Warning);
                return false;
            }
            if (String.IsNullOrEmpty(SIPName))
            {
                targetwin.SipNameTxt.Focus();
                    EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Please Enter SIP Name", ApiConstants.IconType.Warning);
                return false;
            }
            if (String.IsNullOrEmpty(targetwin.CtrlStartDate.Text))
            {
                targetwin.CtrlStartDate.Focus();
                    EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Please Select Start Date", ApiConstants.IconType.Warning);
                return false;
            }
            if (EndPeriod == 0)
            {
                targetwin.EndPeriodTxt.Focus();
                    EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Please Select Valid End Period", ApiConstants.IconType.Warning);
                return false;
            }
            if (SipScripItemsList.Count == 0)
            {
                EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Basket is Empty", ApiConstants.IconType.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the inputs for one scrip before it is added or edited: SIP name, a selected
        /// scrip, an exchange, and then either a non-zero amount or a quantity accepted by
        /// EquityUtils.ValidateQtyForLotSize. IsAmount is tested first, so the quantity check runs
        /// only when the amount flag is off.
        /// </summary>
        public bool ValidateUIEntry()
        {
            if (String.IsNullOrEmpty(SIPName))
            {
                targetwin.SipNameTxt.Focus();
                    EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Please Enter SIP Name", ApiConstants.IconType.Warning);
                return false;
            }
            if (targetwin.ScripSearchBox.IsScripSelected(null, "Please Select Trading Symbol") == false)
            {
                return false;
            }
            ScripData _scripdata = targetwin.ScripSearchBox.GetSelectedScrip();
            if (string.IsNullOrEmpty(Exchange))
            {
                targetwin.ExchangeCombo.Focus();
                    EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Please Select Exchange", ApiConstants.IconType.Warning);
                return false;
            }
            if (IsAmount)
            {
                if (Price == 0)
                {
                    targetwin.PriceTxt.Focus();
                        EquitySipPluginStores.uftactions.ShowMessageBox(null, "Invalid Input", "Please Enter Valid Price", ApiConstants.IconType.Warning);
                    return false;
                }

            }
            else if (IsQty)
            {
                // On rejection, the quantity is set to the scrip's lot size before focus moves to
                // the quantity box.
                if (EquityUtils.ValidateQtyForLotSize(Qty, _scripdata, "Create SIP", targetwin, true, false) == false)
                {
                    Qty = _scripdata.LotSize;
                    targetwin.QtyTxt.Focus();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Must run before any method that reads targetwin.
        /// </summary>
        public void SetTargetWin(CreateEquitySipWin win)
        {
            targetwin = win;
        }
        /// <summary>
        /// Runs when a scrip is chosen. It seeds that scrip's LTP from the watch once, subscribes
        /// for later updates, and then stores its Token.
        /// </summary>
        public void OnScripSelection()
        {
            if (targetwin == null)
            {
                return;
            }

            ScripData _selscrip = targetwin.ScripSearchBox.GetSelectedScrip();
            if (_selscrip != null)
            {
                // The ContainsKey test means each scrip is subscribed only once per model
                // instance; later prices arrive through OnWatchUpdate, with this model's hash code
                // passed along with the subscription.
                if (!SymbolLTPMap.ContainsKey((_selscrip.Exchange + "|" + _selscrip.Token)))
                {
                    // Unboxing requires the returned object to be a double; any other type throws.
                    double ltp = (double)EquitySipPluginStores.uftactions.GetWatchProperty((_selscrip.Exchange + "|" + _selscrip.Token), "LTP", DataType.Double);
                    SymbolLTPMap.Add((_selscrip.Exchange + "|" + _selscrip.Token), ltp);
                    EquitySipPluginStores.uftactions.AddWatchFromPlugin(OnWatchUpdate, _selscrip.Exchange, _selscrip.Token, GetHashCode(), true);
                }
                LoadScriPropToUI(_selscrip);
            }
        }
        /// <summary>
        /// Watch callback that records the latest LTP for the key it receives, adding keys not yet
        /// seen. The LTP check in AddScripsToBasket reads these values.
        /// </summary>
        public void OnWatchUpdate(MwItem mwItem)
        {
            if (mwItem == null)
            {
                return;
            }
            else
            {
                string symbolkey = mwItem.Exchange + "|" + mwItem.Token;
                if (SymbolLTPMap.ContainsKey(symbolkey))
                {
                    SymbolLTPMap[symbolkey] = mwItem.LTP;
                }
                else
                {
                    SymbolLTPMap.Add(symbolkey, mwItem.LTP);
                }
            }
        }
        /// <summary>
        /// Copies only the scrip's token into Token, or clears Token when no scrip is given.
        /// </summary>
        public void LoadScriPropToUI(ScripData mwItem)
        {
            if (mwItem != null)
            {
                Token = mwItem.Token;
            }
            else
            {
                Token = string.Empty;
            }
        }
        /// <summary>
        /// After an account is picked, passes it and the current Exchange to the client box as a
        /// hint.
        /// </summary>
        internal void AccountSelectionCallBack()
        {
            string _selectedclient;

            _selectedclient = targetwin.ClientSearchBox.GetSelectedClientId();
            targetwin.ClientSearchBox.SetAccountHint(_selectedclient,Exchange);
        }
        /// <summary>
        /// Returns the form to a fresh Place state. It empties the basket and map, zeroes totals
        /// and entry fields, restores the default exchange and invest type, clears the account and
        /// scrip search, and reverts the captions and icon changed by LoadModifyOrder.
        /// </summary>
        public void ResetCreateSIPUI()
        {
            if (SipScripItemsList.Count > 0)
            {
                SipScripItemsList.Clear();
            }
            EquityScripMap.Clear();
            SetBasketWindowMode(SIPOrderWinMode.Place);
            SIPName = string.Empty;
            Price = 0;
            Qty = 0;
            Exchange = EnabledExch[0];
            SelectedInvestType = InvestTypeList[0];
            TotalAmount = 0;
            NoOfContract = 0;
            TotalQty = 0;
            // Start date becomes the current UTC time with its time of day included;
            // PlaceSipBasket drops the time for new plans.
            StartDateSelected = DateTime.UtcNow;
            IsModify = false;
            targetwin.ClientSearchBox.SetAccountId(string.Empty, true, "");
            targetwin.ClientSearchBox.SetToolTip(null, "");
            targetwin.SipNameTxt.IsEnabled = true;
            targetwin.PlacebtnTxt.Text = "Place SIP";
            WindowTitle = "SIP Order";
            CreateButtonicon = FontAwesomeIcon.PlusCircle;
            targetwin.ScripSearchBox.ClearSeacrh();

            // A client-privilege user with at least one account gets the first account preselected
            // after the clear above.
            if (EquitySipPluginStores.uftactions.GetUserPrivilege() == UserPrivilege.Client && EquitySipPluginStores.uftactions.GetAccountIds().Count > 0)
                targetwin.ClientSearchBox.SetAccountId(EquitySipPluginStores.uftactions.GetAccountIds()[0], true, "");
        }

        /// <summary>
        /// Handles the ack for a new plan on the UI thread. On OK it logs the returned id and
        /// requests that plan's details, so OnGetSipBasketDetailsResponse fills the store;
        /// otherwise it logs the rejection reason. End-of-response callbacks and messages that are
        /// not a SIPAck do nothing.
        /// </summary>
        public void OnPlaceSipResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            OmsProtos.SIPAck SipData = Response as OmsProtos.SIPAck;

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!IsEndofResp)
                {
                    if (SipData != null)
                    {
                        if (SipData.ReqStatus == "OK")
                        {
                            // Only Sipids[0] is read, so an OK ack must carry at least one id.
                            ReqHandler.GetSipBasketDetails(OnGetSipBasketDetailsResponse, SipData.Sipids[0]);
                            EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP Placed Successfully :" + SipData.Sipids[0].ToString());
                        }
                        else
                        {
                            EquitySipPluginStores.NorenApi.Noren_AddToLog("Place SIP Failed Rejection Reason: " + SipData.RejReason);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Handles the modify ack on the UI thread. The plan id is read as ASCII text from
        /// EchoBack, so it stays empty when nothing was echoed.
        /// </summary>
        public void OnModifySipResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            string sipid = string.Empty;
            OmsProtos.SIPAck SipData = Response as OmsProtos.SIPAck;

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (EchoBack != null)
                {
                    sipid = ASCIIEncoding.ASCII.GetString(EchoBack);
                }
                if (!IsEndofResp)
                {
                    if (SipData != null)
                    {
                        if (SipData.ReqStatus == "OK")
                        {
                            EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP: " + sipid + "Modified Successfully");
                            // With an id in hand, the store's copy of that plan is deleted first
                            // and then its details are requested again; an empty id skips both
                            // steps.
                            if (!string.IsNullOrEmpty(sipid))
                            {
                                EquitySipPluginStores._Sipstore.DeleteSpecificSip(sipid);
                                ReqHandler.GetSipBasketDetails(OnGetSipBasketDetailsResponse, GeneralConvertor.GetULongValue(sipid));
                            }
                        }
                        else
                        {
                            EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP: " + sipid + " Modification Failed Rejection Reason: " + SipData.RejReason);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Receives plan details on the UI thread. Each non-final SIPDetails is written to the
        /// store as an open plan. A final callback whose payload begins with DELIMITER_DB has the
        /// store delete data for the echoed id.
        /// </summary>
        public void OnGetSipBasketDetailsResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            string sipid = string.Empty;
            OmsProtos.SIPDetails SipData = Response as OmsProtos.SIPDetails;

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (EchoBack != null)
                {
                    sipid = ASCIIEncoding.ASCII.GetString(EchoBack);
                }
                if (!IsEndofResp)
                {
                    if (SipData != null)
                    {
                        // IsClosedOrder is false because these details come from a placed or
                        // modified plan.
                        EquitySipPluginStores._Sipstore.AddUpdateEquitySipItems(SipData, IsClosedOrder: false);
                        EquitySipPluginStores.NorenApi.Noren_AddToLog("Response received for Get SIP details: " + SipData._Internal.Sipid.ToString());
                    }
                }
                else if (Payload[0] == (byte)MsgDelimiter.DELIMITER_DB)
                {
                    // Reached only on the end-of-response callback when the first payload byte is
                    // DELIMITER_DB; sipid is empty if the request echoed nothing.
                    EquitySipPluginStores._Sipstore.DeleteInvalidData(sipid);
                }
            });
        }
    }
}
