// Stand-in for Infragistics Windows Forms (UltraGrid, UltraToolTipManager): the grid hands its work on to a DataGridView; purely visual settings are plain properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted }
    public enum GradientStyle { Default, None, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element }
    public enum TextTrimming { Default, None, EllipsisCharacter }
    public enum HeaderStyle { Default, Standard, WindowsXPCommand }

    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public string TextHAlignAsString { get; set; }
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipManager : Component
    {
        public UltraToolTipManager(IContainer container)
        {
            container.Add(this);
        }

        public Control ContainingControl { get; set; }

        /// <summary>The WinForms tool tip that shows the texts.</summary>
        public ToolTip ToolTip { get; } = new ToolTip();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum SelectType { Default, None, Single, Extended }
    public enum CellClickAction { Default, Edit, RowSelect }
    public enum FilterClearButtonLocation { Default, Cell }
    public enum FilterUIType { Default, HeaderIcons }
    public enum HeaderClickAction { Default, Select, SortMulti }
    public enum SupportDataErrorInfo { None, RowsAndCells }
    public enum ScrollBounds { Default, ScrollToLastItem }
    public enum ScrollStyle { Default, Immediate }
    public enum ViewStyle { SingleBand, MultiBand }
    public enum GridRowType { DataRow }
    public enum PerformAutoSizeType { VisibleRows, AllRowsInBand }
    public enum SortIndicator { None, Ascending, Descending }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
    }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; }
    }

    public class UltraGridOverride
    {
        public DefaultableBoolean SelectedAppearancesEnabled { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeGroupByRow { get; set; }
        public SelectType SelectTypeRow { get; set; }
        /// <summary>
        /// These appearance properties, like those of GroupByBox and the layout, start null here,
        /// so reading one and setting its colors throws NullReferenceException. Infragistics
        /// creates an Appearance when such a property is first read. Only TemplateAddRowAppearance
        /// is created up front in this stub.
        /// </summary>
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; } = new Appearance();
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public FilterClearButtonLocation FilterClearButtonLocation { get; set; }
        public FilterUIType FilterUIType { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public SupportDataErrorInfo SupportDataErrorInfo { get; set; }
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid grid;
        private AutoFitStyle autoFitStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            this.grid = grid;
            Bands = new[] { new UltraGridBand(grid) };
        }

        /// <summary>The single band of the bound table.</summary>
        public UltraGridBand[] Bands { get; }
        public List<UltraGridBand> BandsSerializer { get; } = new List<UltraGridBand>();
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public Appearance Appearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }

        public AutoFitStyle AutoFitStyle
        {
            get { return autoFitStyle; }
            set
            {
                autoFitStyle = value;
                grid.View.AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            }
        }
    }

    public class UltraGridBand
    {
        private readonly UltraGrid grid;

        /// <summary>
        /// The key and parent index are ignored and no grid is set. On a band made this way,
        /// Columns, GetRowEnumerator and PerformAutoResizeColumns therefore throw
        /// NullReferenceException, whereas an Infragistics band keeps its key.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
        }

        internal UltraGridBand(UltraGrid grid)
        {
            this.grid = grid;
        }

        public UltraGridOverride Override { get; } = new UltraGridOverride();

        /// <summary>The bound columns, found by key without regard to case.</summary>
        public UltraGridColumns Columns => new UltraGridColumns(grid);

        public IEnumerable<UltraGridRow> GetRowEnumerator(GridRowType rowType)
        {
            return grid.View.Rows.Cast<DataGridViewRow>().Select(row => new UltraGridRow(grid, row));
        }

        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType)
        {
            // Both arguments are ignored here, and columns are sized to the displayed cells only.
            // In Infragistics, AllRowsInBand measures every row of the band, and sizeHiddenColumns
            // decides whether hidden columns are sized too.
            grid.View.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }
    }

    public class UltraGridColumns
    {
        private readonly UltraGrid grid;

        internal UltraGridColumns(UltraGrid grid)
        {
            this.grid = grid;
        }

        public UltraGridColumn this[string key]
        {
            get
            {
                DataGridViewColumn column = grid.View.Columns.Cast<DataGridViewColumn>()
                    .FirstOrDefault(c => string.Equals(c.DataPropertyName, key, StringComparison.OrdinalIgnoreCase));
                if (column == null)
                {
                    throw new KeyNotFoundException("Key not found: " + key);
                }
                return new UltraGridColumn(grid, column);
            }
        }
    }

    public class UltraGridColumn
    {
        private readonly UltraGrid grid;
        private readonly DataGridViewColumn column;

        internal UltraGridColumn(UltraGrid grid, DataGridViewColumn column)
        {
            this.grid = grid;
            this.column = column;
            Header = new ColumnHeader(column);
        }

        public ColumnHeader Header { get; }

        internal int Index => column.Index;

        public bool Hidden
        {
            get { return !column.Visible; }
            set { column.Visible = !value; }
        }

        /// <summary>Sorts the rows by this column; the active row stays active.</summary>
        public SortIndicator SortIndicator
        {
            set
            {
                // Setting None changes nothing here, whereas Infragistics clears the column's sort
                // indicator.
                if (value == SortIndicator.None)
                {
                    return;
                }
                object active = grid.ActiveRow?.ListObject;
                grid.View.Sort(column, value == SortIndicator.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                grid.ActiveRow = grid.View.Rows.Cast<DataGridViewRow>().Where(row => Equals(row.DataBoundItem, active)).Select(row => new UltraGridRow(grid, row)).FirstOrDefault();
            }
        }
    }

    public class ColumnHeader
    {
        private readonly DataGridViewColumn column;

        internal ColumnHeader(DataGridViewColumn column)
        {
            this.column = column;
        }

        public string Caption
        {
            get { return column.HeaderText; }
            set { column.HeaderText = value; }
        }
    }

    public class UltraGridRow
    {
        private readonly UltraGrid grid;

        internal UltraGridRow(UltraGrid grid, DataGridViewRow row)
        {
            this.grid = grid;
            Row = row;
        }

        internal DataGridViewRow Row { get; }

        /// <summary>The bound list item, a DataRowView for a bound table.</summary>
        public object ListObject => Row.DataBoundItem;

        public UltraGridCells Cells => new UltraGridCells(grid, Row);

        public void Activate()
        {
            grid.ActiveRow = this;
        }
    }

    /// <summary>The filter row; the stand-in grid shows none.</summary>
    public class UltraGridFilterRow : UltraGridRow
    {
        private UltraGridFilterRow() : base(null, null)
        {
        }
    }

    public class UltraGridCells
    {
        private readonly UltraGrid grid;
        private readonly DataGridViewRow row;

        internal UltraGridCells(UltraGrid grid, DataGridViewRow row)
        {
            this.grid = grid;
            this.row = row;
        }

        public UltraGridCell this[string key] => new UltraGridCell(row.Cells[new UltraGridColumns(grid)[key].Index]);
    }

    public class UltraGridCell
    {
        private readonly DataGridViewCell cell;

        internal UltraGridCell(DataGridViewCell cell)
        {
            this.cell = cell;
        }

        public object Value => cell.Value;
    }

    public class RowsCollection
    {
        private readonly UltraGrid grid;

        internal RowsCollection(UltraGrid grid)
        {
            this.grid = grid;
        }

        public int Count => grid.View.Rows.Count;

        public UltraGridRow this[int index] => new UltraGridRow(grid, grid.View.Rows[index]);
    }

    public class SelectedRows
    {
        private readonly UltraGrid grid;

        internal SelectedRows(UltraGrid grid)
        {
            this.grid = grid;
        }

        public void Clear()
        {
            grid.View.ClearSelection();
        }
    }

    public class Selected
    {
        internal Selected(UltraGrid grid)
        {
            Rows = new SelectedRows(grid);
        }

        public SelectedRows Rows { get; }
    }

    /// <summary>
    /// A read-only, single-row-select grid over a DataGridView. Setting DataSource binds it;
    /// InitializeLayout is raised with the bound columns after each binding.
    /// </summary>
    public class UltraGrid : UserControl, ISupportInitialize
    {
        public UltraGrid()
        {
            View = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            };
            Controls.Add(View);
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
            Selected = new Selected(this);
            // Raised after each binding, as the DataGridView makes its columns anew when it is shown.
            View.DataBindingComplete += (sender, e) => InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
            // This is raised on every change of the current cell, so moving between cells of one
            // row or losing the current cell also raises it here. Infragistics raises
            // AfterRowActivate only when a row becomes active.
            View.CurrentCellChanged += (sender, e) => AfterRowActivate?.Invoke(this, EventArgs.Empty);
            View.SelectionChanged += (sender, e) => AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
            View.CellDoubleClick += (sender, e) =>
            {
                if (e.RowIndex >= 0)
                {
                    DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(Rows[e.RowIndex]));
                }
            };
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event EventHandler AfterRowActivate;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event DoubleClickRowEventHandler DoubleClickRow;

        internal DataGridView View { get; }
        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get; }
        public Selected Selected { get; }

        public object DataSource
        {
            get { return View.DataSource; }
            set { View.DataSource = value; }
        }

        public UltraGridRow ActiveRow
        {
            get { return View.CurrentRow == null ? null : new UltraGridRow(this, View.CurrentRow); }
            set
            {
                View.CurrentCell = value?.Row.Cells.Cast<DataGridViewCell>().FirstOrDefault(cell => cell.Visible);
                if (value != null)
                {
                    // The row is also selected here, whereas in Infragistics making a row active
                    // does not select it.
                    value.Row.Selected = true;
                }
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, so no layout work is held back between
        /// them as Infragistics does during designer initialization.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
