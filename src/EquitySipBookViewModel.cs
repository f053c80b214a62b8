/*
 * Backs the SIP book window. It exposes commands to create, modify, cancel, pause, resume and
 * refresh SIPs. Bulk actions collect the checked rows of the shared SipStore list, ask for
 * confirmation, and send one request per row through ReqHandler. Each server reply comes back
 * through an On…Resp callback, which runs its body on the UI thread through the Dispatcher and
 * then updates the store or reloads it. SetTargetWin must run before InitializeOrdBookPanels,
 * which docks the open and closed book panels that ModifySip later reads its selection from.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Layout.Core;
using NorenPlugin;
using OmsProtos;
using ProtoBuf;
using static EquitySipPlugin.EquitySipConstants;

namespace EquitySipPlugin
{
    public class EquitySipBookViewModel : BaseViewModel
    {
        /// <summary>
        /// Host window supplied by SetTargetWin; InitializeOrdBookPanels dereferences it directly
        /// when docking the first panel, so it must be set before that call.
        /// </summary>
        private EquitySipBook targetWin;
        /// <summary>
        /// Backing field for SelectedItem; assigning through the property also marks the selection
        /// as a SIP row.
        /// </summary>
        public EquitySIPItems _selecteditem;
        /// <summary>
        /// Backing field for SelectedScripItem; assigning through the property marks the selection
        /// as a scrip row instead.
        /// </summary>
        public EquityScripItems _selectedscripitem;
        /// <summary>
        /// Created by InitializeOrdBookPanels; until then it is null and ModifySip returns without
        /// doing anything.
        /// </summary>
        public OpenEquitySipBook docOpenOrdBook;
        public CloseEquitySipBook docCloseOrdBook;
        private RelayCommand _cmdCancelSip;
        private RelayCommand _cmdCreateNewSip;
        private RelayCommand _cmdModifySip;
        private RelayCommand _cmdRefreshSip;
        private RelayCommand _cmdPauseSip;
        private RelayCommand _cmdResumeSip;
        /// <summary>
        /// True while the latest selection came through SelectedItem and false after one came
        /// through SelectedScripItem.
        /// </summary>
        public bool _isequitysipitem = true;

        /// <summary>
        /// Each command property ignores a reassignment of the same instance and otherwise raises
        /// change notification; the constructor assigns each command once.
        /// </summary>
        public RelayCommand cmdCancelSip
        {
            get => _cmdCancelSip;
            set
            {
                if (object.Equals(this._cmdCancelSip, value))
                    return;
                this._cmdCancelSip = value;
                this.OnPropertyChanged(nameof(cmdCancelSip));
            }
        }

        public RelayCommand cmdCreateNewSip
        {
            get => _cmdCreateNewSip;
            set
            {
                if (object.Equals(this._cmdCreateNewSip, value))
                    return;
                this._cmdCreateNewSip = value;
                this.OnPropertyChanged(nameof(cmdCreateNewSip));
            }
        }
        public RelayCommand cmdModifySip
        {
            get => _cmdModifySip;
            set
            {
                if (object.Equals(this._cmdModifySip, value))
                    return;
                this._cmdModifySip = value;
                this.OnPropertyChanged(nameof(cmdModifySip));
            }
        }
        public RelayCommand cmdRefreshSip
        {
            get => _cmdRefreshSip;
            set
            {
                if (object.Equals(this._cmdRefreshSip, value))
                    return;
                this._cmdRefreshSip = value;
                this.OnPropertyChanged(nameof(cmdRefreshSip));
            }
        }

        public RelayCommand cmdPauseSip
        {
            get => _cmdPauseSip;
            set
            {
                if (object.Equals(this._cmdPauseSip, value))
                    return;
                this._cmdPauseSip = value;
                this.OnPropertyChanged(nameof(cmdPauseSip));
            }
        }

        public RelayCommand cmdResumeSip
        {
            get => _cmdResumeSip;
            set
            {
                if (object.Equals(this._cmdResumeSip, value))
                    return;
                this._cmdResumeSip = value;
                this.OnPropertyChanged(nameof(cmdResumeSip));
            }
        }

        /// <summary>
        /// Wires every command to a method on this instance; OpenEquityOrderViewModel reuses the
        /// modify, cancel, pause and resume commands through EquitySipPluginStores._viewEqtSipBook.
        /// </summary>
        public EquitySipBookViewModel()
        {
            cmdCancelSip = new RelayCommand(() => this.CancelSip());
            cmdModifySip = new RelayCommand(() => this.ModifySip());
            cmdCreateNewSip = new RelayCommand(() => this.InitializeCreateSIPOrder());
            cmdRefreshSip = new RelayCommand(() => this.RefreshSip());
            cmdPauseSip = new RelayCommand(() => this.PauseSip());
            cmdResumeSip = new RelayCommand(() => this.ResumeSip());
        }

        public bool IsEquitySipItem
        {
            get => _isequitysipitem;
            set
            {
                if (_isequitysipitem == value)
                    return;
                _isequitysipitem = value;
                OnPropertyChanged(nameof(IsEquitySipItem));
            }
        }

        /// <summary>
        /// Selecting a SIP row forces IsEquitySipItem to true; the explicit notification at the end
        /// fires even when the flag was already true and its setter returned early.
        /// </summary>
        public EquitySIPItems SelectedItem
        {
            get => _selecteditem;
            set
            {
                if (object.Equals(_selecteditem, value))
                    return;
                _selecteditem = value;
                IsEquitySipItem = true;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(IsEquitySipItem));
            }
        }

        public EquityScripItems SelectedScripItem
        {
            get => _selectedscripitem;
            set
            {
                if (object.Equals(_selectedscripitem, value))
                    return;
                _selectedscripitem = value;
                IsEquitySipItem = false;
                OnPropertyChanged(nameof(SelectedScripItem));
                OnPropertyChanged(nameof(IsEquitySipItem));
            }
        }

        /// <summary>
        /// Live view onto the static SipStore list, the same collection the open-order panel checks
        /// and unchecks, so the CheckState values read by the bulk actions come from there.
        /// </summary>
        public ObservableCollectionCore<EquitySIPItems> SipBookList => SipStore.SipItemsList;

        /// <summary>
        /// Docks the open-SIP panel on the left and the closed-SIP panel on the right of the
        /// window's document group, then records that the order book is initialized.
        /// </summary>
        public void InitializeOrdBookPanels()
        {
            docOpenOrdBook = new OpenEquitySipBook();
            targetWin.EquiyBookLayoutManager.DockController.Dock(docOpenOrdBook, targetWin?.EquityBookDocGrp, DockType.Left);
            docCloseOrdBook = new CloseEquitySipBook();
            targetWin?.EquiyBookLayoutManager.DockController.Dock(docCloseOrdBook, targetWin?.EquityBookDocGrp, DockType.Right);
            EquitySipPluginStores.bOrderBookInitialized = true;
        }

        /// <summary>
        /// Empties the store first so SIPs no longer returned by the server disappear, then
        /// re-requests open and closed SIPs; the two detail callbacks repopulate the store.
        /// Successful pause and resume replies also call this.
        /// </summary>
        public void RefreshSip()
        {
            EquitySipPluginStores._Sipstore.CleartSipStore();
            ReqHandler.GetSipOrdersDetailsOnRecovery(this.OnGetSipsRecoveryDetailsResponse, EquitySipPluginStores.uftactions.GetUserPrivilege());
            ReqHandler.GetClosedSipOrdersDetailsOnRecovery(this.OnGetClosedSipsRecoveryDetailsResponse, EquitySipPluginStores.uftactions.GetUserPrivilege());
        }
        /// <summary>
        /// Takes the selection from the open-book panel's view model, not from this class's
        /// SelectedItem.
        /// </summary>
        public void ModifySip()
        {
            if (docOpenOrdBook == null)
                return;
            EquitySIPItems selecteditem = docOpenOrdBook.vModel.SelectedItem;
            if (selecteditem == null)
                return;
            // The create window is built lazily and shared with InitializeCreateSIPOrder.
            if (EquitySipPluginStores._winCreateSip == null)
                EquitySipPluginStores._winCreateSip = new CreateEquitySipWin();
            // Resetting before LoadModifyOrder clears inputs left over from an earlier create or
            // modify before the selected SIP is loaded.
            EquitySipPluginStores._viewCreateSip.ResetCreateSIPUI();
            EquitySipPluginStores._viewCreateSip.LoadModifyOrder(selecteditem);
            EquitySipPluginStores.uftactions.InvokeWindow(EquitySipPluginStores._winCreateSip, false);
        }
        /// <summary>
        /// Sends the same two requests as RefreshSip but keeps existing rows, so replies update
        /// them through AddUpdateEquitySipItems instead of rebuilding the list.
        /// </summary>
        public void GetSipOrders()
        {
            ReqHandler.GetSipOrdersDetailsOnRecovery(this.OnGetSipsRecoveryDetailsResponse, EquitySipPluginStores.uftactions.GetUserPrivilege());
            ReqHandler.GetClosedSipOrdersDetailsOnRecovery(this.OnGetClosedSipsRecoveryDetailsResponse, EquitySipPluginStores.uftactions.GetUserPrivilege());
        }
        /// <summary>
        /// Opens the shared create window after a reset, with no SIP loaded.
        /// </summary>
        public void InitializeCreateSIPOrder()
        {
            if (EquitySipPluginStores._winCreateSip == null)
                EquitySipPluginStores._winCreateSip = new CreateEquitySipWin();
            EquitySipPluginStores._viewCreateSip.ResetCreateSIPUI();
            EquitySipPluginStores.uftactions.InvokeWindow(EquitySipPluginStores._winCreateSip, false);
        }

        public void SetTargetWin(EquitySipBook win)
        {
            targetWin = win;
        }

        /// <summary>
        /// Cancels every checked row whatever its status, unlike PauseSip and ResumeSip, which
        /// filter by status.
        /// </summary>
        public void CancelSip()
        {
            string confirmationText = string.Empty;
            List<EquitySIPItems> equitySipItemsList = new List<EquitySIPItems>();
            foreach (EquitySIPItems equitySipItems in SipBookList)
            {
                if (equitySipItems.CheckState)
                    equitySipItemsList.Add(equitySipItems);
            }
            if (equitySipItemsList.Count == 0)
            {
                EquitySipPluginStores.uftactions.ShowMessageBox(null, "Error", "Please select a SIP to cancel", ApiConstants.IconType.Information);
            }
            else
            {
                // With one row the prompt names its SIPId; with more it uses a generic text.
                if (equitySipItemsList.Count == 1)
                    confirmationText = "Do you want to cancel SIP : " + equitySipItemsList[0].SIPId + " ?";
                else
                    confirmationText = "Do you want to cancel Selected SIP's?";
                // A dialog result of 1 is treated as Yes; any other result returns before any
                // request is sent.
                if (EquitySipPluginStores.uftactions.ShowMessageBoxDailog(null, "Confirmation", confirmationText, ApiConstants.MsgBoxButtons.Yes_No) != 1)
                    return;
                // One cancel request per collected row, with the SIPId string converted to ulong
                // by GeneralConvertor; each reply is handled by OnCancelSipResp.
                foreach (EquitySIPItems sipData in equitySipItemsList)
                {
                    if (sipData != null)
                        ReqHandler.SendCancelSip(this.OnCancelSipResp, GeneralConvertor.GetULongValue(sipData.SIPId));
                }
            }
        }
        /// <summary>
        /// Only rows that are both checked and ACTIVE count. For example, checked rows A (ACTIVE),
        /// B (PAUSED) and C (ACTIVE) give a list of A and C, a generic prompt, and two pause
        /// requests.
        /// </summary>
        public void PauseSip()
        {
            string confirmationText = string.Empty;
            List<EquitySIPItems> equitySipItemsList = new List<EquitySIPItems>();
            foreach (EquitySIPItems equitySipItems in SipBookList)
            {
                if (equitySipItems.CheckState && equitySipItems.Status == ACTIVE)
                    equitySipItemsList.Add(equitySipItems);
            }
            if (equitySipItemsList.Count == 0)
            {
                EquitySipPluginStores.uftactions.ShowMessageBox(null, "Error", "Please select Active SIP to Pause", ApiConstants.IconType.Information);
            }
            else
            {
                // For a single SIP the prompt lists the TrdSym of every book row with that SIPId,
                // each followed by a comma. Two rows with symbols X and Y give "X,Y,".
                if (equitySipItemsList.Count == 1)
                {
                    string trdSymbols = string.Empty;
                    foreach (EquitySIPItems equitySipItems in SipBookList)
                    {
                        if (equitySipItems.SIPId == equitySipItemsList[0].SIPId)
                            trdSymbols = trdSymbols + equitySipItems.TrdSym + ",";
                    }
                    confirmationText = "Do you want to pause SIP : " + equitySipItemsList[0].SIPId + "\n" + trdSymbols + " ?";
                }
                else
                    confirmationText = "Do you want to pause Selected SIP's?";
                if (EquitySipPluginStores.uftactions.ShowMessageBoxDailog(null, "Confirmation", confirmationText, ApiConstants.MsgBoxButtons.Yes_No) != 1)
                    return;
                // Each request passes the SIPId string unchanged, and its reply goes to
                // OnPauseSipResp.
                foreach (EquitySIPItems equitySipItems in equitySipItemsList)
                {
                    if (equitySipItems != null)
                        ReqHandler.SendPauseSipRequest(equitySipItems.SIPId, this.OnPauseSipResp);
                }
            }
        }
        /// <summary>
        /// Mirrors PauseSip but accepts only checked rows whose status is PAUSED, and sends resume
        /// requests answered by OnResumeSipResp.
        /// </summary>
        public void ResumeSip()
        {
            string confirmationText = string.Empty;
            List<EquitySIPItems> equitySipItemsList = new List<EquitySIPItems>();
            foreach (EquitySIPItems equitySipItems in SipBookList)
            {
                if (equitySipItems.CheckState && equitySipItems.Status == PAUSED)
                    equitySipItemsList.Add(equitySipItems);
            }
            if (equitySipItemsList.Count == 0)
            {
                EquitySipPluginStores.uftactions.ShowMessageBox(null, "Error", "Please select Paused SIP to Resume", ApiConstants.IconType.Information);
            }
            else
            {
                if (equitySipItemsList.Count == 1)
                    confirmationText = "Do you want to Resume SIP : " + equitySipItemsList[0].SIPId + " ?";
                else
                    confirmationText = "Do you want to Resume Selected SIP's?";
                if (EquitySipPluginStores.uftactions.ShowMessageBoxDailog(null, "Confirmation", confirmationText, ApiConstants.MsgBoxButtons.Yes_No) != 1)
                    return;
                foreach (EquitySIPItems equitySipItems in equitySipItemsList)
                {
                    if (equitySipItems != null)
                        ReqHandler.SendResumeSipRequest(equitySipItems.SIPId, this.OnResumeSipResp);
                }
            }
        }
        /// <summary>
        /// Dispatcher.Invoke runs the body on the UI thread and blocks until it finishes, because
        /// it changes the store behind bound collections. End-of-response markers, replies that are
        /// not SIPAck, and statuses other than "OK" are ignored.
        /// </summary>
        public void OnCancelSipResp(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            SIPAck SipData = Response as SIPAck;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (IsEndofResp || SipData == null || SipData.ReqStatus != "OK")
                    return;
                // On success the first acknowledged id is logged and its row is removed from the
                // store directly, with no reload.
                EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP: " + SipData.Sipids[0].ToString() + " Cancelled Successfully");
                EquitySipPluginStores._Sipstore.DeleteInvalidData(SipData.Sipids[0].ToString());
            });
        }
        /// <summary>
        /// On "OK" the book is reloaded through RefreshSip so the changed status appears; any other
        /// status logs the first id with the server's rejection reason.
        /// </summary>
        public void OnResumeSipResp(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            SIPAck SipData = Response as SIPAck;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (IsEndofResp || SipData == null)
                    return;
                if (SipData.ReqStatus == "OK")
                {
                    EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP: " + SipData.Sipids[0].ToString() + " Resumed Successfully");
                    RefreshSip();
                }
                else
                    EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP: " + SipData.Sipids[0].ToString() + " Resume Failed Rejection Reason: " + SipData.RejReason);
            });
        }
        /// <summary>
        /// Same flow as OnResumeSipResp: "OK" logs the change and reloads the book, while anything
        /// else logs the rejection reason.
        /// </summary>
        public void OnPauseSipResp(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            SIPAck SipData = Response as SIPAck;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (IsEndofResp || SipData == null)
                    return;
                if (SipData.ReqStatus == "OK")
                {
                    EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP: " + SipData.Sipids[0].ToString() + " Paused Successfully");
                    RefreshSip();
                }
                else
                    EquitySipPluginStores.NorenApi.Noren_AddToLog("SIP: " + SipData.Sipids[0].ToString() + " Pause Failed Rejection Reason: " + SipData.RejReason);
            });
        }
        /// <summary>
        /// Turns a list of SIP ids into one basket-details request per id, so each SIP arrives
        /// separately in OnGetSipBasketDetailsResponse. The end marker only writes a log line.
        /// </summary>
        public void OnGetSipsRecoveryResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            SIPAck SipData = Response as SIPAck;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!IsEndofResp)
                {
                    if (SipData == null)
                        return;
                    foreach (ulong sipid in SipData.Sipids)
                        ReqHandler.GetSipBasketDetails(this.OnGetSipBasketDetailsResponse, sipid);
                }
                else
                    EquitySipPluginStores.NorenApi.Noren_AddToLog("Response received for Get SIP List");
            });
        }
        /// <summary>
        /// Each non-final reply carries serialized SIPDetails as byte arrays in Keys. Each one is
        /// deserialized and added or updated as an open SIP (closed flag false); null keys and
        /// entries that do not deserialize are skipped. The end marker only logs.
        /// </summary>
        public void OnGetSipsRecoveryDetailsResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            ByteFields keyfields = Response as ByteFields;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!IsEndofResp)
                {
                    foreach (byte[] key in keyfields.Keys)
                    {
                        if (key != null)
                        {
                            SIPDetails sipDetails = EquityUtils.ProtoDeSerializer<SIPDetails>(key);
                            if (sipDetails != null)
                                EquitySipPluginStores._Sipstore.AddUpdateEquitySipItems(sipDetails, false);
                        }
                    }
                }
                else
                    EquitySipPluginStores.NorenApi.Noren_AddToLog("Response received for Get SIP List");
            });
        }
        /// <summary>
        /// Identical to the open-SIP handler except that entries are stored with the closed flag
        /// true, which routes them to the closed book.
        /// </summary>
        public void OnGetClosedSipsRecoveryDetailsResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            ByteFields keyfields = Response as ByteFields;
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!IsEndofResp)
                {
                    foreach (byte[] key in keyfields.Keys)
                    {
                        if (key != null)
                        {
                            SIPDetails sipDetails = EquityUtils.ProtoDeSerializer<SIPDetails>(key);
                            if (sipDetails != null)
                                EquitySipPluginStores._Sipstore.AddUpdateEquitySipItems(sipDetails, true);
                        }
                    }
                }
                else
                    EquitySipPluginStores.NorenApi.Noren_AddToLog("Response received for Get SIP List");
            });
        }

        /// <summary>
        /// Stores each detail reply as an open SIP. On the final reply, a first payload byte equal
        /// to MsgDelimiter.DELIMITER_DB removes the SIP whose id came back in the echo.
        /// </summary>
        public void OnGetSipBasketDetailsResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload)
        {
            string sipid = string.Empty;
            SIPDetails SipData = Response as SIPDetails;
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The echo is read as ASCII text holding the SIP id; without an echo, sipid stays
                // empty.
                if (EchoBack != null)
                    sipid = System.Text.Encoding.ASCII.GetString(EchoBack);
                if (!IsEndofResp)
                {
                    if (SipData != null)
                    {
                        EquitySipPluginStores._Sipstore.AddUpdateEquitySipItems(SipData, false);
                        EquitySipPluginStores.NorenApi.Noren_AddToLog("Response received for Get SIP details: " + SipData._Internal.Sipid.ToString());
                    }
                }
                else if (Payload[0] == (byte)MsgDelimiter.DELIMITER_DB)
                {
                    EquitySipPluginStores._Sipstore.DeleteInvalidData(sipid);
                }
            });
        }
    }
}
