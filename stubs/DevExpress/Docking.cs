// Stand-in for DevExpress WPF docking (DevExpress.Xpf.Docking, DevExpress.Xpf.Layout.Core), on plain WPF controls:
// a group shows its items side by side, a document group as tabs, and Dock puts an item into the target group.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Layout.Core;

namespace DevExpress.Xpf.Layout.Core
{
    public enum DockType { Left, Right }
}

namespace DevExpress.Xpf.Docking
{
    public class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(nameof(Caption), typeof(object), typeof(BaseLayoutItem));

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    public class DocumentPanel : LayoutPanel
    {
    }

    [ContentProperty(nameof(Items))]
    public class LayoutGroup : BaseLayoutItem
    {
        public ObservableCollection<BaseLayoutItem> Items { get; } = new ObservableCollection<BaseLayoutItem>();

        public LayoutGroup()
        {
            Content = CreateItemsHost();
        }

        protected virtual ItemsControl CreateItemsHost()
        {
            var panel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(UniformGrid)));
            panel.VisualTree.SetValue(UniformGrid.RowsProperty, 1);
            return new ItemsControl { ItemsSource = Items, ItemsPanel = panel };
        }
    }

    public class DocumentGroup : LayoutGroup
    {
        protected override ItemsControl CreateItemsHost()
        {
            var tabStyle = new Style(typeof(TabItem));
            tabStyle.Setters.Add(new Setter(HeaderedContentControl.HeaderProperty,
                new Binding("Content.Caption") { RelativeSource = RelativeSource.Self }));
            return new TabControl { ItemsSource = Items, ItemContainerStyle = tabStyle };
        }
    }

    public class DockController
    {
        /// <summary>
        /// The dock type is ignored in this stub, and the item is only appended to the target's
        /// items, so the target must be a LayoutGroup. DevExpress instead docks the item beside the
        /// target on the given side.
        /// </summary>
        public void Dock(BaseLayoutItem item, BaseLayoutItem target, DockType type)
        {
            ((LayoutGroup)target).Items.Add(item);
        }
    }

    public class DockLayoutManager : ContentControl
    {
        public DockController DockController { get; } = new DockController();
    }
}
