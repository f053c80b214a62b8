// The example host: does the Noren terminal's part for the EquitySIP plug-in. It builds the host services, composes the
// plug-in through MEF, hands it the services and shows the SIP book that GetPlugger() returns.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Windows;
using EquitySipPlugin;
using NorenPlugin;

namespace EquitySipHost
{
    public static class Program
    {
        private const string User = "DEMOUSER";

        [STAThread]
        public static void Main()
        {
            // The terminal runs in Indian English: the plug-in's dates are day first.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-IN");
            var app = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
            var scrips = new ScripMaster(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scrips.csv"));
            var oms = new InMemoryOms(scrips, User, "DEMOBROKER");

            var plugin = new CompositionContainer(new AssemblyCatalog(typeof(EquitySipMain).Assembly)).GetExportedValue<IUFTPlugin>();
            plugin.uftActions = new HostActions(scrips, User, new List<string> { "DEMOCLIENT" }, UserPrivilege.Client);
            plugin.GetOrderApi = oms;
            plugin.GetNorenApi = oms;
            plugin.GetRequestApi = oms;
            plugin.uftDb = scrips;
            var book = plugin.GetPlugger();
            PluginInfo info = new EquitySipPluginStores();

            app.Run(new Window
            {
                Title = $"{plugin.PluggerCaption} - {info.Name} {info.Version}",
                Icon = plugin.PluginBitmap,
                Content = book,
                Width = 1100,
                Height = 650
            });
        }
    }
}
