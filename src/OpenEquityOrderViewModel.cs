/*
 * Drives the open-SIP panel. It tracks the selected SIP or scrip row and derives IsPaused and
 * IsResumed from the selected SIP's status. It checks or unchecks every row of the shared SipStore
 * list and opens order history for the selection. Modify, cancel, pause and resume are forwarded
 * to the book view model held in EquitySipPluginStores._viewEqtSipBook, so those commands act on
 * the rows checked here.
 */
using DevExpress.Xpf.Core;
using NorenPlugin;
using static EquitySipPlugin.EquitySipConstants;

namespace EquitySipPlugin
{
    public class OpenEquityOrderViewModel : BaseViewModel
    {
        public EquitySIPItems _selecteditem;
        public EquityScripItems _selectedscripitem;
        private RelayCommand _cmdUnCheckAll;
        private RelayCommand _cmdCheckAll;
        private RelayCommand _cmdOpenSipOrdHistory;
        private bool _isResumed;
        private bool _isPaused;
        public bool _isequitysipitem = true;

        public RelayCommand cmdUnCheckAll
        {
            get => _cmdUnCheckAll;
            set
            {
                if (Equals(_cmdUnCheckAll, value))
                    return;
                _cmdUnCheckAll = value;
                OnPropertyChanged(nameof(cmdUnCheckAll));
            }
        }

        public RelayCommand cmdCheckAll
        {
            get => _cmdCheckAll;
            set
            {
                if (Equals(_cmdCheckAll, value))
                    return;
                _cmdCheckAll = value;
                OnPropertyChanged(nameof(cmdCheckAll));
            }
        }
        /// <summary>
        /// These pass-through commands are read on every get and raise no notification, so
        /// _viewEqtSipBook must be assigned before any binding reads them.
        /// </summary>
        public RelayCommand cmdModifySip => EquitySipPluginStores._viewEqtSipBook.cmdModifySip;
        public RelayCommand cmdCancelSip => EquitySipPluginStores._viewEqtSipBook.cmdCancelSip;
        public RelayCommand cmdPauseSip => EquitySipPluginStores._viewEqtSipBook.cmdPauseSip;
        public RelayCommand cmdResumeSip => EquitySipPluginStores._viewEqtSipBook.cmdResumeSip;

        public RelayCommand cmdOpenSipOrdHistory
        {
            get => _cmdOpenSipOrdHistory;
            set
            {
                if (Equals(_cmdOpenSipOrdHistory, value))
                    return;
                _cmdOpenSipOrdHistory = value;
                OnPropertyChanged(nameof(cmdOpenSipOrdHistory));
            }
        }

        /// <summary>
        /// Set only from the SelectedItem setter, where it is true when the selected SIP's status
        /// is ACTIVE.
        /// </summary>
        public bool IsResumed
        {
            get => _isResumed;
            set
            {
                if (_isResumed == value)
                    return;
                _isResumed = value;
                OnPropertyChanged(nameof(IsResumed));
            }
        }

        /// <summary>
        /// Set only from the SelectedItem setter, where it is true when the selected SIP's status
        /// is PAUSED.
        /// </summary>
        public bool IsPaused
        {
            get => _isPaused;
            set
            {
                if (_isPaused == value)
                    return;
                _isPaused = value;
                OnPropertyChanged(nameof(IsPaused));
            }
        }

        public ObservableCollectionCore<EquitySIPItems> SipBookList => SipStore.SipItemsList;

        public EquitySIPItems SelectedItem
        {
            get => _selecteditem;
            set
            {
                if (Equals(_selecteditem, value))
                    return;
                _selecteditem = value;
                IsEquitySipItem = true;
                // A null selection compares null with each constant, so both flags become false; a
                // PAUSED row gives IsPaused true and IsResumed false.
                IsPaused = SelectedItem?.Status == PAUSED;
                IsResumed = SelectedItem?.Status == ACTIVE;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(IsEquitySipItem));
            }
        }

        public EquityScripItems SelectedScripItem
        {
            get => _selectedscripitem;
            set
            {
                if (Equals(_selectedscripitem, value))
                    return;
                _selectedscripitem = value;
                IsEquitySipItem = false;
                OnPropertyChanged(nameof(SelectedScripItem));
                OnPropertyChanged(nameof(IsEquitySipItem));
            }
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

        public OpenEquityOrderViewModel()
        {
            cmdCheckAll = new RelayCommand(() => this.SetBasketCheckState(true));
            cmdUnCheckAll = new RelayCommand(() => this.SetBasketCheckState(false));
            cmdOpenSipOrdHistory = new RelayCommand(() => this.OpenSipOrderHistory());
        }
        /// <summary>
        /// Sets CheckState on every row of the shared list; CancelSip, PauseSip and ResumeSip in
        /// the book view model select rows by this flag.
        /// </summary>
        public void SetBasketCheckState(bool bState)
        {
            foreach (EquitySIPItems equitySipItems in SipBookList)
                equitySipItems.CheckState = bState;
        }
        /// <summary>
        /// Does nothing without a selection; otherwise passes the selected row's SIPId and TrdSym
        /// to SipStore.
        /// </summary>
        public void OpenSipOrderHistory()
        {
            if (SelectedItem == null)
                return;
            SipStore.InvokeSipOrderHistory(SelectedItem.SIPId, SelectedItem.TrdSym);
        }
    }
}
