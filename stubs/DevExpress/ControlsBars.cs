// Stand-in for DevExpress.XtraBars (BarManager, bars, items, dock controls) and DevExpress.XtraTab:
// a bar is a ToolStrip in the manager's top dock control whose buttons raise the items' ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarCanDockStyle { Top }

    public enum BarDockStyle { Top }

    public enum BarItemPaintStyle { CaptionGlyph }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public Control Form { get; set; }
        /// <summary>
        /// These options and MaxItemId are stored only and change nothing here, whereas DevExpress
        /// uses them to allow or block toolbar customization.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public int MaxItemId { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public Size FloatSize { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();

        internal ToolStrip CreateToolStrip()
        {
            var strip = new ToolStrip { Text = Text, GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top };
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.BeginGroup)
                {
                    strip.Items.Add(new ToolStripSeparator());
                }
                BarItem item = link.Item;
                // Every link becomes a plain button, whatever the item's type. A BarSubItem
                // therefore opens no drop-down of its own links here, unlike DevExpress, where it
                // shows them as a sub-menu.
                var button = new ToolStripButton(item.Caption, item.ImageOptions.Image, (s, e) => item.PerformClick(), item.Name);
                button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                strip.Items.Add(button);
            }
            return strip;
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item, bool beginGroup = false)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class BarItem
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public Guid CategoryGuid { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick, as a click on the item's toolbar button does.</summary>
        public void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
    }

    public class BarToolbarsListItem : BarItem
    {
    }

    /// <summary>A dock area of the form; the top one shows the manager's bars (all dock at the top).</summary>
    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Toolbars are built once, when the top dock control is created, and only if it is
            // still empty. Bars or links added later do not appear, unlike DevExpress, which shows
            // changes to its bars.
            if (Manager != null && Dock == DockStyle.Top && Controls.Count == 0)
            {
                for (int i = Manager.Bars.Count - 1; i >= 0; i--)
                {
                    Controls.Add(Manager.Bars[i].CreateToolStrip());
                }
            }
        }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage selected;

        public XtraTabControl()
        {
            ShowToolTips = true;
        }

        /// <summary>May be set before the page is added; it is selected at EndInit.</summary>
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set
            {
                selected = value;
                if (TabPages.Contains(value))
                {
                    SelectedTab = value;
                }
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            if (selected != null && TabPages.Contains(selected))
            {
                SelectedTab = selected;
            }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (e.TabPage is XtraTabPage page && !page.PageEnabled)
            {
                e.Cancel = true;
            }
            base.OnSelecting(e);
        }
    }

    public class XtraTabPage : TabPage
    {
        /// <summary>A disabled page cannot be selected and its controls are disabled.</summary>
        public bool PageEnabled
        {
            get => Enabled;
            set => Enabled = value;
        }

        public string Tooltip
        {
            get => ToolTipText;
            set => ToolTipText = value;
        }
    }
}
