// Stand-in for DevExpress.XtraGrid (GridControl, GridView, GridColumn): a DataGridView that shows its
// MainView's visible columns over its DataSource (a DataTable or a list), with a column's
// RepositoryItemComboBox as the cell editor; its new row and Delete key mended to work as DevExpress's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView, ISupportInitialize
    {
        private object dataSource;

        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public bool ShowOnlyPredefinedDetails { get; set; }

        public new object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Rebuild();
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            Rebuild();
        }

        /// <summary>Columns from the view (all of the source's when the view has none), then the data.</summary>
        internal void Rebuild()
        {
            var view = MainView as GridView;
            base.DataSource = null;
            Columns.Clear();
            AutoGenerateColumns = view == null || view.Columns.Count == 0;
            if (view != null)
            {
                AllowUserToAddRows = view.OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom;
                AllowUserToDeleteRows = view.OptionsBehavior.AllowDeleteRows == DefaultBoolean.True;
                foreach (GridColumn c in view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                {
                    DataGridViewColumn col;
                    if (c.ColumnEdit is RepositoryItemComboBox combo)
                    {
                        var comboColumn = new DataGridViewComboBoxColumn();
                        comboColumn.Items.AddRange(combo.Items.ToArray());
                        col = comboColumn;
                    }
                    else
                    {
                        col = new DataGridViewTextBoxColumn();
                    }
                    col.Name = c.Name;
                    col.HeaderText = c.Caption ?? c.FieldName;
                    col.DataPropertyName = c.FieldName;
                    col.ReadOnly = !c.OptionsColumn.AllowEdit;
                    Columns.Add(col);
                }
            }
            base.DataSource = dataSource;
        }

        /// <summary>Mono adds an object as soon as the new row is entered; DevExpress waits for a value.</summary>
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// A value entered in the new row adds its object to the source (a BindingList) unannounced, so that
        /// the new row itself becomes the object's row (Mono then puts a new row below it).
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            if (e.Cancel || e.RowIndex != NewRowIndex)
            {
                return;
            }
            if (CancelUntouchedNewRow())
            {
                e.Cancel = true;
            }
            else if (dataSource is IBindingList list)
            {
                PropertyInfo announce = dataSource.GetType().GetProperty(nameof(BindingList<object>.RaiseListChangedEvents));
                announce.SetValue(dataSource, false);
                ((ICancelAddNew)list).EndNew(list.IndexOf(list.AddNew()));
                announce.SetValue(dataSource, true);
            }
        }

        /// <summary>
        /// Cancels an edit of the new row that holds no value: ended, Mono would keep the row as a blank row
        /// of no object and put another new row below it.
        /// </summary>
        private bool CancelUntouchedNewRow()
        {
            if (!IsCurrentCellInEditMode || CurrentCell.RowIndex != NewRowIndex || !string.IsNullOrEmpty(Convert.ToString(CurrentCell.EditedFormattedValue)))
            {
                return false;
            }
            CancelEdit();
            return true;
        }

        /// <summary>A click first cancels an untouched new row's edit, which would otherwise take the click.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            CancelUntouchedNewRow();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Entering the new row, Mono points the binding past the last object, and the binding makes that
        /// object's row current instead: the binding is pointed at it first.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            CancelUntouchedNewRow();
            if (rowIndex > 0 && rowIndex == NewRowIndex && dataSource != null && BindingContext != null)
            {
                BindingContext[dataSource].Position = rowIndex - 1;
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        /// <summary>
        /// Delete removes the selected rows one at a time: Mono's own loop over them loses the selection
        /// when the first row goes, and throws.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || SelectedRows.Count < 2)
            {
                return base.ProcessDataGridViewKey(e);
            }
            foreach (DataGridViewRow row in SelectedRows.Cast<DataGridViewRow>().OrderByDescending(r => r.Index).ToList())
            {
                ClearSelection();
                row.Selected = true;
                base.ProcessDataGridViewKey(e);
            }
            return true;
        }

        /// <summary>A stored value that the combo column does not list is shown blank, not reported.</summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            base.OnDataError(false, e);
        }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        /// <summary>Creates, adds and returns an editor by its name ("ComboBoxEdit").</summary>
        public RepositoryItem Add(string editorName)
        {
            RepositoryItem item = editorName == "ComboBoxEdit" ? new RepositoryItemComboBox() : throw new NotSupportedException(editorName);
            Add(item);
            return item;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private RepositoryItem columnEdit;

        public GridView View { get; internal set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        /// <summary>The cell editor; setting it redraws the grid's columns.</summary>
        public RepositoryItem ColumnEdit
        {
            get => columnEdit;
            set
            {
                columnEdit = value;
                View?.GridControl?.Rebuild();
            }
        }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
    }

    public class GridColumnCollection : List<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public new void AddRange(IEnumerable<GridColumn> columns)
        {
            foreach (GridColumn c in columns)
            {
                c.View = view;
                Add(c);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Always }

    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { RowFocus }

    public enum NewItemRowPosition { None, Bottom }

    public class GridView : BaseView
    {
        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public Rectangle CustomizationFormBounds { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        /// <summary>Commits the cell being edited (the new row's only when it holds a value) to the data source.</summary>
        public void PostEditor()
        {
            if (GridControl == null)
            {
                return;
            }
            GridControl.EndEdit();
            if (GridControl.DataSource != null)
            {
                GridControl.BindingContext?[GridControl.DataSource].EndCurrentEdit();
            }
        }
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
    }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
    }

    public class GridOptionsNavigation
    {
        public bool EnterMoveNextColumn { get; set; }
    }

    public class GridOptionsPrint
    {
        public bool PrintPreview { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; }
    }
}
