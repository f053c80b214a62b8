/*
 * Sets up the top-level SIP window. SetTargetWin supplies the window; InitializeOrdBookPanels then
 * creates the create-SIP view and the SIP book, docks the book on the right of the window's SIP
 * group, and sets bInitializeSuccess. IsLayoutsaved raises change notification only when its value
 * changes.
 */
using DevExpress.Xpf.Layout.Core;
using NorenPlugin;

namespace EquitySipPlugin
{
    public class EquitySipMainViewModel : BaseViewModel
    {
        private EquitySipMainWindow targetWin;
        private bool _isLayoutSaved;
        public CreateEquitySipWin docCreateSIp;
        public EquitySipBook docSipBook;

        public bool IsLayoutsaved
        {
            get => _isLayoutSaved;
            set
            {
                if (_isLayoutSaved == value)
                    return;
                _isLayoutSaved = value;
                OnPropertyChanged(nameof(IsLayoutsaved));
            }
        }

        public EquitySipMainViewModel()
        {
        }

        public void InitializeOrdBookPanels()
        {
            docCreateSIp = new CreateEquitySipWin();
            docSipBook = new EquitySipBook();
            // Both targetWin accesses are null-conditional, so without SetTargetWin no docking
            // happens but the success flag is still set.
            targetWin?.SipLayoutManager.DockController.Dock(docSipBook, targetWin?.SIPDocGrp, DockType.Right);
            EquitySipPluginStores.bInitializeSuccess = true;
        }

        public void SetTargetWin(EquitySipMainWindow win)
        {
            targetWin = win;
        }
    }
}
