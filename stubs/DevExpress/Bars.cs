// Stand-in for the vendor's WinForms suite, ribbon and bar items: a small working replacement on tool strips, written from the GUI's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    /// <summary>Whether a bar item is shown.</summary>
    public enum BarItemVisibility { Always, Never }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>The item that was clicked.</summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    /// <summary>Images of a bar item: its own, or indexes into the ribbon's collections.</summary>
    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
    }

    /// <summary>An item of the ribbon or status bar, shown as a tool strip item.</summary>
    public abstract class BarItem : Component
    {
        private string caption;
        private SuperToolTip superTip;
        private BarItemVisibility visibility;

        protected BarItem(ToolStripItem stripItem)
        {
            StripItem = stripItem;
            StripItem.Click += (s, e) => PerformClick();
        }

        internal ToolStripItem StripItem { get; }
        internal RibbonControl Ribbon { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        public string Caption
        {
            get { return caption; }
            set { caption = value; StripItem.Text = value; }
        }

        public SuperToolTip SuperTip
        {
            get { return superTip; }
            set { superTip = value; StripItem.ToolTipText = value?.ToString(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; StripItem.Available = value != BarItemVisibility.Never; }
        }

        public int ImageIndex
        {
            get { return ImageOptions.ImageIndex; }
            set { ImageOptions.ImageIndex = value; UpdateImage(); }
        }

        public int LargeImageIndex
        {
            get { return ImageOptions.LargeImageIndex; }
            set { ImageOptions.LargeImageIndex = value; UpdateImage(); }
        }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick as a click on the item does.</summary>
        public void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        /// <summary>Shows the small image, else the large one, before the caption.</summary>
        internal void UpdateImage()
        {
            StripItem.Image = ImageOptions.Image ?? Pick(Ribbon?.Images, ImageOptions.ImageIndex) ?? ImageOptions.LargeImage ?? Pick(Ribbon?.LargeImages, ImageOptions.LargeImageIndex);
        }

        private static Image Pick(ImageCollection images, int index)
        {
            return images != null && index >= 0 && index < images.Images.Count ? images.Images[index] : null;
        }
    }

    /// <summary>A button that raises ItemClick.</summary>
    public class BarButtonItem : BarItem
    {
        public BarButtonItem() : base(new ToolStripButton())
        {
        }
    }

    /// <summary>A caption that is only shown.</summary>
    public class BarStaticItem : BarItem
    {
        public BarStaticItem() : base(new ToolStripLabel())
        {
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>A named set of items of a page.</summary>
    public class RibbonPageGroup : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<BarItem> ItemLinks { get; } = new List<BarItem>();
    }

    /// <summary>A page of groups.</summary>
    public class RibbonPage : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();
    }

    /// <summary>Settings of the quick access toolbar.</summary>
    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    /// <summary>The ribbon: one wrapping tool strip with the pages' groups, then the header items.</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow };

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            strip.SizeChanged += (s, e) => Height = strip.Height;
            Controls.Add(strip);
        }

        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<RibbonPage> Pages { get; } = new List<RibbonPage>();
        public List<BarItem> PageHeaderItemLinks { get; } = new List<BarItem>();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonStatusBar StatusBar { get; set; }
        public ImageCollection Images { get; set; }
        public ImageCollection LargeImages { get; set; }
        public int MaxItemId { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        /// <summary>Lays the items out once the designer has filled the ribbon.</summary>
        void ISupportInitialize.EndInit()
        {
            foreach (BarItem item in Items)
            {
                item.Ribbon = this;
                item.UpdateImage();
            }
            strip.Items.Clear();
            foreach (RibbonPageGroup group in Pages.SelectMany(p => p.Groups))
            {
                if (strip.Items.Count > 0)
                {
                    strip.Items.Add(new ToolStripSeparator());
                }
                strip.Items.AddRange(group.ItemLinks.Select(i => i.StripItem).ToArray());
            }
            if (PageHeaderItemLinks.Count > 0)
            {
                strip.Items.Add(new ToolStripSeparator());
                strip.Items.AddRange(PageHeaderItemLinks.Select(i => i.StripItem).ToArray());
            }
            Height = strip.Height;
            if (StatusBar != null)
            {
                StatusBar.Items.Clear();
                StatusBar.Items.AddRange(StatusBar.ItemLinks.Select(i => i.StripItem).ToArray());
            }
        }
    }

    /// <summary>The status bar under a form, showing its items.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonControl Ribbon { get; set; }
        public List<BarItem> ItemLinks { get; } = new List<BarItem>();
    }
}
