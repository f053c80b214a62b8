// Stand-in for DevExpress WPF (DevExpress.Xpf.Core): the collection type the plug-in's SIP lists use.
using System.Collections.ObjectModel;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/docking", "DevExpress.Xpf.Docking")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Empty here, so it lacks the DevExpress class's BeginUpdate and EndUpdate.
    /// </summary>
    public class ObservableCollectionCore<T> : ObservableCollection<T>
    {
    }
}

namespace DevExpress.Xpf.LayoutControl
{
    public class GroupBox : System.Windows.Controls.GroupBox
    {
    }
}
