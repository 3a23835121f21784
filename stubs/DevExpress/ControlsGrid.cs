// Stand-in for DevExpress.XtraGrid (GridControl, GridView, GridColumn): a DataGridView that shows its
// MainView's visible columns over its DataSource (a DataTable or a list), with a column's
// RepositoryItemComboBox as the cell editor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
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

        /// <summary>Commits the cell being edited (and a row being added) to the data source.</summary>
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
