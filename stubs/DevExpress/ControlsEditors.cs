// Stand-in for DevExpress.XtraEditors (editors, .Controls, .Repository, .Popup) and DevExpress.Utils:
// each editor is the nearest WinForms control with the members the add-in's screens use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default }

    public enum DefaultBoolean { Default, True }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class HyperlinkClickEventArgs : EventArgs
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public enum EditValueChangedFiringMode { Default }

    public enum TextEditStyles { DisableTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        public string FieldName { get; }
        public string Caption { get; }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    public class SimplePopupBaseForm : Form
    {
        public static bool ForceRemotingCompatibilityMode { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings (its Properties) or a grid cell editor.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly TextBox box;

        public RepositoryItemTextEdit(TextBox box)
        {
            this.box = box;
        }

        public int MaxLength { get => box.MaxLength; set => box.MaxLength = value; }
        public char PasswordChar { get => box.PasswordChar; set => box.PasswordChar = value; }
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly CheckBox box;

        public RepositoryItemCheckEdit(CheckBox box)
        {
            this.box = box;
        }

        public string Caption { get => box.Text; set => box.Text = value; }
        /// <summary>
        /// Stored only: the check box keeps the WinForms glyph placement, while DevExpress places
        /// the glyph by this setting.
        /// </summary>
        public Utils.HorzAlignment GlyphAlignment { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItem
    {
        private readonly NumericUpDown box;

        public RepositoryItemSpinEdit(NumericUpDown box)
        {
            this.box = box;
        }

        /// <summary>
        /// Buttons, EditValueChangedFiringMode, MaskSettings and MaxLength are stored only. No mask
        /// or length limit applies to typing here, unlike DevExpress, which applies the mask given
        /// through MaskSettings.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public int MaxLength { get; set; }
        public decimal MaxValue { get => box.Maximum; set => box.Maximum = value; }
        public decimal MinValue { get => box.Minimum; set => box.Minimum = value; }
    }

    public class MaskSettings
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Set(string name, object value)
        {
            values[name] = value;
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        private readonly LookUpEdit owner;
        private object dataSource;

        public RepositoryItemLookUpEdit(LookUpEdit owner)
        {
            this.owner = owner;
        }

        /// <summary>A DataTable, or a list of values (e.g. an enum's values).</summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                owner.Fill();
            }
        }

        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public List<LookUpColumnInfo> Columns { get; } = new List<LookUpColumnInfo>();
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        /// <summary>
        /// These four settings are stored only. With no row selected the box is blank here, whereas
        /// DevExpress shows NullText. DropDownRows does not limit the list's height.
        /// </summary>
        public Utils.DefaultBoolean AllowNullInput { get; set; }
        public string NullText { get; set; }
        public int DropDownRows { get; set; }
        public int MaxLength { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        public TextEditStyles TextEditStyle { get; set; }
        public List<object> Items { get; } = new List<object>();
    }
}

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }
        public BarManager MenuManager { get; set; }

        public object EditValue
        {
            // EditValue is the control's Text, so a number set here reads back as a string and
            // null reads back as an empty string. In DevExpress, EditValue keeps the object that
            // was set until the user edits it.
            get => Text;
            set => Text = Convert.ToString(value);
        }
    }

    public class CheckEdit : CheckBox
    {
        private ToolTip tip;

        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }
        public BarManager MenuManager { get; set; }

        public string ToolTip
        {
            get => tip?.GetToolTip(this);
            set
            {
                tip = tip ?? new ToolTip();
                tip.SetToolTip(this, value);
            }
        }
    }

    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit(this);
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
        }

        public RepositoryItemSpinEdit Properties { get; }
        public BarManager MenuManager { get; set; }

        public object EditValue
        {
            get => Value;
            set => Value = Convert.ToDecimal(value);
        }

        /// <summary>
        /// A value outside MinValue/MaxValue is brought into the range instead of refused.
        /// </summary>
        public new decimal Value
        {
            get => base.Value;
            set => base.Value = Math.Max(Minimum, Math.Min(Maximum, value));
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class HyperlinkLabelControl : LinkLabel
    {
        public event Utils.HyperlinkClickEventHandler HyperlinkClick;

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            // The arguments carry nothing here, unlike DevExpress, whose HyperlinkClickEventArgs
            // give the clicked link's text.
            HyperlinkClick?.Invoke(this, new Utils.HyperlinkClickEventArgs());
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Horizontal = panels side by side; SplitterPosition = size of Panel1.</summary>
    public class SplitContainerControl : SplitContainer
    {
        public SplitContainerControl()
        {
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }

        public new SplitGroupPanel Panel1 { get; } = new SplitGroupPanel { Dock = DockStyle.Fill };
        public new SplitGroupPanel Panel2 { get; } = new SplitGroupPanel { Dock = DockStyle.Fill };

        public bool Horizontal
        {
            get => Orientation == Orientation.Vertical;
            set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
        }

        public int SplitterPosition
        {
            get => SplitterDistance;
            set => SplitterDistance = value;
        }
    }

    /// <summary>
    /// A drop-down list over Properties.DataSource (DataTable rows or plain values). EditValue is kept
    /// as given; the row whose ValueMember (or, for plain values, the value itself) equals it is selected.
    /// </summary>
    public class LookUpEdit : ComboBox
    {
        private readonly List<object> rows = new List<object>();
        private int[] widths = new int[0];
        private object editValue;
        private bool filling;

        public LookUpEdit()
        {
            Properties = new RepositoryItemLookUpEdit(this);
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public RepositoryItemLookUpEdit Properties { get; }
        public BarManager MenuManager { get; set; }
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value))
                {
                    return;
                }
                editValue = value;
                SelectEditValue();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Index of the selected row, -1 when EditValue matches none.</summary>
        public int ItemIndex => SelectedIndex;

        public object GetColumnValue(string fieldName)
        {
            return SelectedIndex >= 0 && rows[SelectedIndex] is DataRow row ? row[fieldName] : null;
        }

        internal void Fill()
        {
            filling = true;
            rows.Clear();
            Items.Clear();
            object source = Properties.DataSource;
            if (source is DataTable table)
            {
                rows.AddRange(table.Rows.Cast<DataRow>());
            }
            else if (source is IEnumerable list)
            {
                rows.AddRange(list.Cast<object>());
            }
            Items.AddRange(rows.Select(DisplayOf).ToArray());
            widths = Properties.Columns
                .Select(c => rows.OfType<DataRow>().Select(r => TextRenderer.MeasureText(Convert.ToString(r[c.FieldName]), Font).Width + 8).DefaultIfEmpty(0).Max())
                .ToArray();
            DropDownWidth = Math.Max(Width, widths.Sum());
            filling = false;
            SelectEditValue();
        }

        private object ValueOf(object item)
        {
            return item is DataRow row ? row[Properties.ValueMember] : item;
        }

        private string DisplayOf(object item)
        {
            return Convert.ToString(item is DataRow row ? row[Properties.DisplayMember] : item);
        }

        private void SelectEditValue()
        {
            filling = true;
            SelectedIndex = rows.FindIndex(r => Same(ValueOf(r), editValue));
            filling = false;
        }

        private static bool Same(object a, object b)
        {
            return Equals(Plain(a), Plain(b)) || (a != null && b != null && a.ToString() == b.ToString());
        }

        /// <summary>An enum as its number, as a DataTable column of an enum type holds it.</summary>
        private static object Plain(object value)
        {
            return value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!filling && SelectedIndex >= 0)
            {
                editValue = ValueOf(rows[SelectedIndex]);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < rows.Count)
            {
                var cell = new Rectangle(e.Bounds.X + 2, e.Bounds.Y, e.Bounds.Width - 2, e.Bounds.Height);
                bool list = (e.State & DrawItemState.ComboBoxEdit) == 0 && rows[e.Index] is DataRow && widths.Length > 0;
                if (!list)
                {
                    TextRenderer.DrawText(e.Graphics, DisplayOf(rows[e.Index]), Font, cell, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
                else
                {
                    var row = (DataRow)rows[e.Index];
                    for (int i = 0; i < widths.Length; i++)
                    {
                        cell.Width = widths[i];
                        TextRenderer.DrawText(e.Graphics, Convert.ToString(row[Properties.Columns[i].FieldName]), Font, cell, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                        cell.X += widths[i];
                    }
                }
            }
            e.DrawFocusRectangle();
        }
    }
}
