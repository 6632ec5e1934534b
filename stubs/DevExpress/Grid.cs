// Stand-in for the vendor's WinForms suite, data grid: a small working replacement on DataGridView, written from the GUI's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.Data
{
    /// <summary>What a summary computes.</summary>
    public enum SummaryItemType { None, Count }
}

namespace DevExpress.XtraGrid
{
    /// <summary>A summary of a column.</summary>
    public class GridSummaryItem
    {
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }

        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    /// <summary>A summary shown under a column.</summary>
    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat)
        {
        }
    }

    /// <summary>The grid control: a DataGridView under an optional caption, shown through its main view.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;
        private BaseView mainView;

        public GridControl()
        {
            Grid.Click += (s, e) => View?.OnGridClick(e);
            Grid.DoubleClick += (s, e) => View?.OnGridDoubleClick(e);
            Grid.CellFormatting += (s, e) => View?.OnCellFormatting(e);
            Controls.Add(Grid);
            Controls.Add(Caption);
        }

        internal DataGridView Grid { get; } = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            MultiSelect = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };

        internal Label Caption { get; } = new Label { Dock = DockStyle.Top, TextAlign = ContentAlignment.MiddleCenter, Visible = false };
        private GridView View => MainView as GridView;
        public object MenuManager { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                }
            }
        }

        /// <summary>The rows shown: a DataTable (or typed table).</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; View?.Bind(); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column of a grid view, bound to a field of the data source.</summary>
    public class GridColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int Width { get; set; } = 75;
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        public List<GridSummaryItem> Summary { get; } = new List<GridSummaryItem>();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A way of showing a grid control's data.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What lies under a point of the grid.</summary>
    public class GridHitInfo
    {
        public GridHitInfo(int rowHandle, bool inRow)
        {
            RowHandle = rowHandle;
            InRow = inRow;
        }

        public int RowHandle { get; }
        public bool InRow { get; }
        public bool InGroupRow => false;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    /// <summary>The row being painted and the appearance the handler gives it.</summary>
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>True when the appearance also wins over the selection colours.</summary>
        public bool HighPriority { get; set; }
    }

    /// <summary>Behaviour options of a grid view.</summary>
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    /// <summary>Selection options of a grid view.</summary>
    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    /// <summary>Display options of a grid view.</summary>
    public class GridOptionsView
    {
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowViewCaption { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
    }

    /// <summary>
    /// Shows the data source's rows in the visible columns. A row handle is the row's place in
    /// the shown (sorted) order; rows are never grouped.
    /// </summary>
    public class GridView : BaseView
    {
        private const int InvalidRowHandle = int.MinValue;

        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public string ViewCaption { get; set; }
        private DataGridView Grid => GridControl?.Grid;

        public event RowStyleEventHandler RowStyle;
        public event EventHandler Click;
        public event EventHandler DoubleClick;

        /// <summary>The focused row, InvalidRowHandle when none.</summary>
        public int FocusedRowHandle
        {
            get { return Grid?.CurrentCell?.RowIndex ?? InvalidRowHandle; }
            set
            {
                if (IsValidRowHandle(value) && Grid.ColumnCount > 0)
                {
                    Grid.CurrentCell = Grid.Rows[value].Cells[0];
                    Grid.Rows[value].Selected = true;
                }
            }
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count;
        }

        public bool IsGroupRow(int rowHandle)
        {
            return false;
        }

        public bool IsRowSelected(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) && Grid.Rows[rowHandle].Selected;
        }

        /// <summary>The handles of the selected rows, in shown order.</summary>
        public int[] GetSelectedRows()
        {
            return Grid?.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray() ?? new int[0];
        }

        public void ClearSelection()
        {
            Grid?.ClearSelection();
        }

        /// <summary>The row object (a DataRowView for a table), null for an invalid handle.</summary>
        public object GetRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? Grid.Rows[rowHandle].DataBoundItem : null;
        }

        /// <summary>The value of the row's field, shown or not.</summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            return (GetRow(rowHandle) as DataRowView)?[fieldName];
        }

        /// <summary>The handle of the row at dataSourceIndex of the bound table.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            DataTable table = GridControl?.DataSource as DataTable;
            if (table == null || dataSourceIndex < 0 || dataSourceIndex >= table.Rows.Count)
            {
                return InvalidRowHandle;
            }
            DataRow row = table.Rows[dataSourceIndex];
            return Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (r.DataBoundItem as DataRowView)?.Row == row)?.Index ?? InvalidRowHandle;
        }

        /// <summary>Deletes the selected rows from the data source.</summary>
        public void DeleteSelectedRows()
        {
            foreach (int rowHandle in GetSelectedRows().Reverse())
            {
                (GetRow(rowHandle) as DataRowView)?.Delete();
            }
        }

        /// <summary>What lies under point, given in the grid control's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            Point p = Grid.PointToClient(GridControl.PointToScreen(point));
            DataGridView.HitTestInfo hit = Grid.HitTest(p.X, p.Y);
            bool inRow = hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader);
            return new GridHitInfo(inRow ? hit.RowIndex : InvalidRowHandle, inRow);
        }

        /// <summary>Builds the grid's columns from the visible columns and binds the data source.</summary>
        internal void Bind()
        {
            Grid.AutoGenerateColumns = false;
            Grid.Columns.Clear();
            foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                DataGridViewColumn c = column.ColumnEdit is RepositoryItemCheckEdit ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                c.Name = column.Name;
                c.HeaderText = column.Caption;
                c.DataPropertyName = column.FieldName;
                c.FillWeight = Math.Max(1, column.Width);
                c.Tag = column;
                Grid.Columns.Add(c);
            }
            Grid.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
            GridControl.Caption.Text = ViewCaption;
            GridControl.Caption.Visible = OptionsView.ShowViewCaption;
            Grid.DataSource = GridControl.DataSource;
        }

        internal void OnGridClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        internal void OnGridDoubleClick(EventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }

        /// <summary>Shows an image combo column's item caption and applies RowStyle's colours.</summary>
        internal void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if ((Grid.Columns[e.ColumnIndex].Tag as GridColumn)?.ColumnEdit is RepositoryItemImageComboBox combo)
            {
                ImageComboBoxItem item = combo.Items.FirstOrDefault(i => Convert.ToString(i.Value) == Convert.ToString(e.Value));
                if (item != null)
                {
                    e.Value = item.Description;
                    e.FormattingApplied = true;
                }
            }
            RowStyleEventArgs args = new RowStyleEventArgs(e.RowIndex);
            RowStyle?.Invoke(this, args);
            if (!args.Appearance.BackColor.IsEmpty)
            {
                e.CellStyle.BackColor = args.Appearance.BackColor;
                e.CellStyle.SelectionBackColor = args.HighPriority ? args.Appearance.BackColor : e.CellStyle.SelectionBackColor;
            }
            if (!args.Appearance.ForeColor.IsEmpty)
            {
                e.CellStyle.ForeColor = args.Appearance.ForeColor;
                e.CellStyle.SelectionForeColor = args.HighPriority ? args.Appearance.ForeColor : e.CellStyle.SelectionForeColor;
            }
        }
    }
}
