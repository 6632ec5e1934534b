// Stand-in for the vendor's WinForms suite, layout control: a small working replacement on a panel, written from the GUI's calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>Whether a layout item is shown.</summary>
    public enum LayoutVisibility { Always, Never }
}

namespace DevExpress.XtraLayout
{
    /// <summary>How an item's size is bounded.</summary>
    public enum SizeConstraintsType { Default, Custom }

    /// <summary>Options of the layout control's view.</summary>
    public class OptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; }
    }

    /// <summary>Base of the layout items and groups.</summary>
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A control with its caption at its left; Visibility shows or hides both.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private LayoutVisibility visibility;
        private Control control;

        internal Label Caption { get; private set; }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();

        public Control Control
        {
            get { return control; }
            set { control = value; ShowVisibility(); }
        }

        public LayoutVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; ShowVisibility(); }
        }

        /// <summary>Puts the caption TextSize wide at the control's left, once the layout is complete.</summary>
        internal void AddCaption(Control parent)
        {
            if (Control == null || !TextVisible || string.IsNullOrEmpty(Text) || Caption != null)
            {
                return;
            }
            Caption = new Label
            {
                Text = Text,
                AutoSize = false,
                Bounds = new Rectangle(Control.Left - TextSize.Width - 5, Control.Top, TextSize.Width, Control.Height),
                TextAlign = AppearanceItemCaption.TextOptions.HAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft
            };
            if (AppearanceItemCaption.Options.UseForeColor)
            {
                Caption.ForeColor = AppearanceItemCaption.ForeColor;
            }
            parent.Controls.Add(Caption);
            ShowVisibility();
        }

        private void ShowVisibility()
        {
            bool visible = visibility != LayoutVisibility.Never;
            if (control != null)
            {
                control.Visible = visible;
            }
            if (Caption != null)
            {
                Caption.Visible = visible;
            }
        }
    }

    /// <summary>Empty room between items.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; }
    }

    /// <summary>A group of items.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
    }

    /// <summary>Groups shown as tabs.</summary>
    public class TabbedControlGroup : BaseLayoutItem
    {
        public List<BaseLayoutItem> TabPages { get; } = new List<BaseLayoutItem>();
        public LayoutControlGroup SelectedTabPage { get; set; }
        public int SelectedTabPageIndex { get; set; }
    }

    /// <summary>A panel whose controls keep their places; its items add their captions and show or hide their controls.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        public bool AllowCustomization { get; set; }
        public OptionsView OptionsView { get; } = new OptionsView();
        public LayoutControlGroup Root { get; set; }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            foreach (LayoutControlItem item in Flatten(Root).OfType<LayoutControlItem>())
            {
                item.AddCaption(this);
            }
        }

        private static IEnumerable<BaseLayoutItem> Flatten(BaseLayoutItem item)
        {
            IEnumerable<BaseLayoutItem> children = (item as LayoutControlGroup)?.Items ?? (item as TabbedControlGroup)?.TabPages ?? Enumerable.Empty<BaseLayoutItem>();
            return new[] { item }.Concat(children.SelectMany(Flatten));
        }
    }
}
