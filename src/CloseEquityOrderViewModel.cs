/*
 * Backs a view of closed equity SIPs. The list comes straight from SipStore's closed-SIP
 * collection. The view model tracks whether a SIP row or a scrip row was picked last, and its
 * command asks SipStore to show the order history of the selected SIP. The two selection setters
 * flip IsEquitySipItem so the view can tell which kind of row was chosen, and the history command
 * only ever uses SelectedItem.
 */
using DevExpress.Xpf.Core;
using NorenPlugin;
using System;

namespace EquitySipPlugin
{
    public class CloseEquityOrderViewModel : BaseViewModel
    {
        public EquitySIPItems _selecteditem;
        public EquityScripItems _selectedscripitem;
        /// <summary>
        /// Starts true, which is the state before any scrip row has been chosen.
        /// </summary>
        public bool _isequitysipitem = true;

        public CloseEquityOrderViewModel()
        {
            cmdOpenSipOrdHistory = new RelayCommand(() => {
                OpenSipOrderHistory();
            });
        }

        public ObservableCollectionCore<EquitySIPItems> SipBookList
        {
            get => SipStore.CloseSipItemsList;
        }

        public EquitySIPItems SelectedItem
        {
            get => _selecteditem;
            set
            {
                // Selecting the same item again returns early, so IsEquitySipItem is not forced
                // back to true and no change events fire.
                if (object.Equals(_selecteditem, value))
                    return;

                _selecteditem = value;
                IsEquitySipItem = true;
                OnPropertyChanged("SelectedItem");
                OnPropertyChanged("IsEquitySipItem");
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
                OnPropertyChanged("SelectedScripItem");
                OnPropertyChanged("IsEquitySipItem");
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
                OnPropertyChanged("IsEquitySipItem");
            }
        }

        RelayCommand _cmdOpenSipOrdHistory;
        public RelayCommand cmdOpenSipOrdHistory
        {
            get { return _cmdOpenSipOrdHistory; }
            set
            {
                if (object.Equals(_cmdOpenSipOrdHistory, value))
                    return;
                _cmdOpenSipOrdHistory = value;
                OnPropertyChanged("cmdOpenSipOrdHistory");
            }
        }

        public void OpenSipOrderHistory()
        {
            // With no SIP selected the command does nothing, and a selected scrip row on its own
            // is ignored here.
            if (SelectedItem == null)
                return;

            SipStore.InvokeSipOrderHistory(SelectedItem.SIPId, SelectedItem.TrdSym);
        }
    }
}
