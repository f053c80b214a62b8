// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid), on the WPF DataGrid: a read-only grid of the columns
// given, a bool field shown as a check box, its view answering which cell a mouse event hit.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Grid
{
    public class GridControl : DataGrid
    {
        private readonly HashSet<int> expandedRows = new HashSet<int>();
        private GridViewBase view;

        public GridControl()
        {
            AutoGenerateColumns = false;
            IsReadOnly = true;
        }

        public GridViewBase View
        {
            get => view;
            set
            {
                view = value;
                view.Grid = this;
            }
        }

        public bool IsMasterRowExpanded(int rowHandle) => expandedRows.Contains(rowHandle);

        /// <summary>
        /// Expanding only records the row handle in a set, and no detail rows appear. In the
        /// DevExpress grid, expanding a master row displays its detail.
        /// </summary>
        public void SetMasterRowExpanded(int rowHandle, bool expand)
        {
            if (expand)
                expandedRows.Add(rowHandle);
            else
                expandedRows.Remove(rowHandle);
        }

        // The row under the mouse is focused before the grid's own mouse-down handlers run, as in the DevExpress grid.
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            var row = FindParent<DataGridRow>(e.OriginalSource as DependencyObject);
            if (row != null)
                SelectedItem = row.Item;
            base.OnPreviewMouseDown(e);
        }

        internal static T FindParent<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            return (T)element;
        }
    }

    public class GridViewBase : Control
    {
        public GridControl Grid { get; internal set; }

        public int FocusedRowHandle => Grid?.SelectedIndex ?? -1;

        public bool IsFocusedView => Grid != null && Grid.IsKeyboardFocusWithin;
    }

    public class TableView : GridViewBase
    {
        /// <summary>
        /// Only a cell is told apart in this stub: a hit on a header or anywhere else gives None.
        /// DevExpress reports further hit kinds, such as column headers.
        /// </summary>
        public TableViewHitInfo CalcHitInfo(DependencyObject element)
        {
            var cell = GridControl.FindParent<DataGridCell>(element);
            return new TableViewHitInfo
            {
                HitTest = cell == null ? TableViewHitTest.None : TableViewHitTest.RowCell,
                Column = cell?.Column as GridColumn
            };
        }
    }

    public enum TableViewHitTest { None, RowCell }

    public class TableViewHitInfo
    {
        public TableViewHitTest HitTest { get; set; }
        public GridColumn Column { get; set; }
    }

    public class GridColumn : DataGridBoundColumn
    {
        public string FieldName
        {
            get => (Binding as Binding)?.Path.Path;
            set => Binding = new Binding(value);
        }

        public int ActualVisibleIndex => DisplayIndex;

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            FrameworkElement element;
            if (dataItem?.GetType().GetProperty(FieldName)?.PropertyType == typeof(bool))
            {
                element = new CheckBox { IsHitTestVisible = false };
                BindingOperations.SetBinding(element, ToggleButton.IsCheckedProperty, Binding);
            }
            else
            {
                element = new TextBlock();
                BindingOperations.SetBinding(element, TextBlock.TextProperty, Binding);
            }
            return element;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) => GenerateElement(cell, dataItem);
    }
}
