// Stand-in for the Noren terminal's plug-in SDK (assembly NorenPlugin): its windows and controls, on plain WPF and the
// DevExpress stand-in.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;

namespace NorenPlugin
{
    // A plug-in window: the terminal calls OnShowWindow before it shows it, and closing only hides it to be shown again.
    public class WindowBase : Window
    {
        public virtual void OnShowWindow(object[] arrParams)
        {
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
            base.OnClosing(e);
        }
    }

    public class UFT_DockWindow : LayoutPanel
    {
        public virtual void OnInvokeDockWindow(object[] arrParams)
        {
        }

        public virtual void OnDockWindowClose()
        {
        }
    }

    public class UFT_DocumentPanel : DocumentPanel
    {
    }

    public class UFT_DockLayoutManager : DockLayoutManager
    {
    }

    public class UFT_DocumentGroup : DocumentGroup
    {
    }

    public class UFT_DataGrid : GridControl
    {
    }

    public class UFT_DgTableView : TableView
    {
    }

    public class UFT_TextBox : TextBox
    {
    }

    public class UFT_Button : Button
    {
    }

    public class NPEditBox : TextBox
    {
    }
}
