/*
 * Code-behind for the main SIP dock window: it binds to the one EquitySipMainViewModel held in
 * EquitySipPluginStores.PluginVM, creating it on first use, passes itself to the model, and
 * returns the SIPIcon resource as the plugin icon.
 */
using NorenPlugin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace EquitySipPlugin
{
    /// <summary>
    /// Interaction logic for EquitySipMainWindow.xaml
    /// </summary>
    public partial class EquitySipMainWindow : UFT_DockWindow
    {
        EquitySipMainViewModel ViewSIP;
        public EquitySipMainWindow()
        {
            InitializeComponent();

            if (EquitySipPluginStores.PluginVM == null)
                EquitySipPluginStores.PluginVM = new EquitySipMainViewModel();

            ViewSIP = EquitySipPluginStores.PluginVM;
            DataContext = ViewSIP;
            ViewSIP.SetTargetWin(this);
        }
        public BitmapImage GetPluginIcon()
        {
            return (BitmapImage)TryFindResource("SIPIcon");
        }
    }
}
