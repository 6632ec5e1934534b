// Stand-in for the vendor's WinForms suite, editors: a small working replacement on standard controls, written from the GUI's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The look of an editor button.</summary>
    public enum ButtonPredefines { Combo }

    /// <summary>The look of a check box.</summary>
    public enum CheckStyles { Standard, Style15 }

    /// <summary>A button of a button editor.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>An edit value about to change; Cancel keeps the old one.</summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    /// <summary>The text an editor shows for its value; handlers may replace it.</summary>
    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; }
        public string DisplayText { get; set; }
    }

    /// <summary>An item of an image combo: caption, value and image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }
    }

    /// <summary>An option of a radio group, shown as a radio button.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description, bool enabled = true)
        {
            Value = value;
            Button.Text = description;
            Button.Enabled = enabled;
        }

        internal RadioButton Button { get; } = new RadioButton { AutoSize = true };
        public object Value { get; set; }

        public string Description
        {
            get { return Button.Text; }
            set { Button.Text = value; }
        }

        public bool Enabled
        {
            get { return Button.Enabled; }
            set { Button.Enabled = value; }
        }
    }

    /// <summary>The options of a radio group; tells the group when they change.</summary>
    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event EventHandler Changed;

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, RadioGroupItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The input mask of a text editor.</summary>
    public class MaskProperties
    {
        public string EditMask { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor, or of the cells of a grid column.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Settings of an editor with buttons.</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    }

    /// <summary>Cells that show the caption of the item whose value they hold.</summary>
    public class RepositoryItemImageComboBox : RepositoryItem
    {
        public List<ImageComboBoxItem> Items { get; } = new List<ImageComboBoxItem>();
        public ImageCollection SmallImages { get; set; }
        public ImageCollection LargeImages { get; set; }
    }

    /// <summary>Images of a check box.</summary>
    public class CheckEditImageOptions
    {
        public Image ImageChecked { get; set; }
        public Image ImageGrayed { get; set; }
        public Image ImageUnchecked { get; set; }
    }

    /// <summary>Cells shown as check boxes.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public CheckStyles CheckStyle { get; set; }
        public string DisplayValueChecked { get; set; }
        public string DisplayValueGrayed { get; set; }
        public string DisplayValueUnchecked { get; set; }
        public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();
    }

    /// <summary>Settings of a spin editor; MinValue and MaxValue bound the value when MaxValue is above MinValue.</summary>
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public bool IsFloatValue { get; set; } = true;
        public MaskProperties Mask { get; } = new MaskProperties();
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
    }

    /// <summary>Settings of a time editor.</summary>
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    /// <summary>Settings of a date editor.</summary>
    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    /// <summary>Settings of a radio group.</summary>
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    /// <summary>Settings of a popup container editor; the popup control is hidden until the popup opens.</summary>
    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        private PopupContainerControl popupControl;

        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }

        public PopupContainerControl PopupControl
        {
            get { return popupControl; }
            set
            {
                popupControl = value;
                if (value != null)
                {
                    value.Visible = false;
                }
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Base of the editors: an EditValue whose change can be cancelled by EditValueChanging, is
    /// reported by EditValueChanged and is written at once to the editor's data bindings.
    /// </summary>
    public class BaseEdit : UserControl
    {
        private object editValue;

        public object StyleController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value); }
        }

        protected virtual void SetEditValue(object value)
        {
            if (Equals(editValue, value))
            {
                return;
            }
            ChangingEventArgs args = new ChangingEventArgs(editValue, value);
            EditValueChanging?.Invoke(this, args);
            if (!args.Cancel)
            {
                editValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
            ShowValue();
            if (!args.Cancel)
            {
                foreach (Binding binding in DataBindings)
                {
                    binding.WriteValue();
                }
            }
        }

        /// <summary>Shows EditValue in the inner control.</summary>
        protected virtual void ShowValue()
        {
        }
    }

    /// <summary>A number editor on a NumericUpDown; the value is kept within the set bounds.</summary>
    public class SpinEdit : BaseEdit
    {
        private readonly NumericUpDown upDown = new NumericUpDown { Dock = DockStyle.Fill, Minimum = int.MinValue, Maximum = int.MaxValue };

        public SpinEdit()
        {
            Height = upDown.Height;
            upDown.ValueChanged += (s, e) => EditValue = upDown.Value;
            // Mono's NumericUpDown keeps typed text out of Value; it is taken when the editor is left.
            upDown.Validated += (s, e) => { decimal typed; if (decimal.TryParse(upDown.Text, out typed)) EditValue = typed; };
            Controls.Add(upDown);
            EditValue = 0m;
        }

        public RepositoryItemSpinEdit Properties { get; } = new RepositoryItemSpinEdit();

        public decimal Value
        {
            get { return Convert.ToDecimal(EditValue ?? 0m); }
            set { EditValue = value; }
        }

        protected override void SetEditValue(object value)
        {
            decimal number = Convert.ToDecimal(value ?? 0m);
            if (Properties.MaxValue > Properties.MinValue)
            {
                number = Math.Min(Properties.MaxValue, Math.Max(Properties.MinValue, number));
            }
            base.SetEditValue(Properties.IsFloatValue ? number : decimal.Round(number));
        }

        protected override void ShowValue()
        {
            upDown.Value = Value;
        }
    }

    /// <summary>Base of the date and time editors: a DateTimePicker showing EditValue.</summary>
    public abstract class DateTimeEditBase : BaseEdit
    {
        private readonly DateTimePicker picker = new DateTimePicker { Dock = DockStyle.Fill };

        protected DateTimeEditBase(DateTimePickerFormat format)
        {
            picker.Format = format;
            picker.ShowUpDown = format == DateTimePickerFormat.Time;
            picker.ValueChanged += (s, e) => EditValue = picker.Value;
            Height = picker.Height;
            Controls.Add(picker);
        }

        protected DateTime Current => EditValue is DateTime value ? value : DateTime.MinValue;

        protected override void ShowValue()
        {
            if (Current >= DateTimePicker.MinimumDateTime && Current <= DateTimePicker.MaximumDateTime)
            {
                picker.Value = Current;
            }
        }
    }

    /// <summary>A date editor.</summary>
    public class DateEdit : DateTimeEditBase
    {
        public DateEdit() : base(DateTimePickerFormat.Short)
        {
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();

        public DateTime DateTime
        {
            get { return Current; }
            set { EditValue = value; }
        }
    }

    /// <summary>A time of day editor.</summary>
    public class TimeEdit : DateTimeEditBase
    {
        public TimeEdit() : base(DateTimePickerFormat.Time)
        {
        }

        public RepositoryItemTimeEdit Properties { get; } = new RepositoryItemTimeEdit();

        public DateTime Time
        {
            get { return Current; }
            set { EditValue = value; }
        }
    }

    /// <summary>Radio buttons, one an item; EditValue is the selected item's Value.</summary>
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
        private int selectedIndex = -1;

        public RadioGroup()
        {
            Controls.Add(panel);
            Properties.Items.Changed += (s, e) => ShowItems();
        }

        public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();
        public event EventHandler SelectedIndexChanged;

        /// <summary>The selected item, -1 when none.</summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex)
                {
                    return;
                }
                selectedIndex = value;
                for (int i = 0; i < Properties.Items.Count; i++)
                {
                    Properties.Items[i].Button.Checked = i == value;
                }
                EditValue = value >= 0 ? Properties.Items[value].Value : null;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ShowItems()
        {
            panel.Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                item.Button.CheckedChanged -= ItemCheckedChanged;
                item.Button.CheckedChanged += ItemCheckedChanged;
                panel.Controls.Add(item.Button);
            }
        }

        private void ItemCheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (button.Checked)
            {
                SelectedIndex = Properties.Items.Select(i => i.Button).ToList().IndexOf(button);
            }
        }
    }

    /// <summary>The panel a popup container editor shows as its popup.</summary>
    public class PopupContainerControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// A read-only text and a drop button that opens Properties.PopupControl under the editor.
    /// The text is CustomDisplayText's answer, or NullValuePrompt for an empty value.
    /// </summary>
    public class PopupContainerEdit : BaseEdit
    {
        private readonly TextBox text = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Button button = new Button { Dock = DockStyle.Right, Width = 22 };
        private PopupDropDown dropDown;

        public PopupContainerEdit()
        {
            Height = text.Height;
            button.Click += (s, e) => ShowPopup();
            button.Paint += (s, e) => e.Graphics.FillPolygon(Brushes.Black, new[] { new Point(7, 8), new Point(15, 8), new Point(11, 12) });
            Controls.Add(text);
            Controls.Add(button);
        }

        public RepositoryItemPopupContainerEdit Properties { get; } = new RepositoryItemPopupContainerEdit();
        public event EventHandler Popup;
        public event CustomDisplayTextEventHandler CustomDisplayText;

        /// <summary>Opens the popup control under the editor and raises Popup.</summary>
        public void ShowPopup()
        {
            PopupContainerControl control = Properties.PopupControl;
            if (control == null)
            {
                return;
            }
            if (dropDown == null)
            {
                dropDown = new PopupDropDown { Padding = Padding.Empty };
                dropDown.Items.Add(new ToolStripControlHost(control) { AutoSize = false, Size = control.Size, Margin = Padding.Empty, Padding = Padding.Empty });
            }
            control.Visible = true;
            dropDown.Show(this, new Point(0, Height));
            Popup?.Invoke(this, EventArgs.Empty);
        }

        public void ClosePopup()
        {
            dropDown?.Dismiss();
        }

        /// <summary>Dismiss closes the popup as Escape does, which on Mono also gives the keyboard back.</summary>
        private class PopupDropDown : ToolStripDropDown
        {
            public void Dismiss() => ProcessDialogKey(Keys.Escape);
        }

        /// <summary>Also disposes the popup, which holds the popup control once it was shown.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                dropDown?.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void ShowValue()
        {
            CustomDisplayTextEventArgs args = new CustomDisplayTextEventArgs(EditValue, Convert.ToString(EditValue));
            CustomDisplayText?.Invoke(this, args);
            bool empty = EditValue == null || (Properties.NullValuePromptShowForEmptyValue && Convert.ToString(EditValue) == string.Empty);
            text.Text = empty ? Properties.NullValuePrompt : args.DisplayText;
        }
    }

    /// <summary>Image of a simple button.</summary>
    public class SimpleButtonImageOptions
    {
        private readonly Button owner;

        internal SimpleButtonImageOptions(Button owner)
        {
            this.owner = owner;
        }

        public Image Image
        {
            get { return owner.Image; }
            set { owner.Image = value; owner.TextImageRelation = TextImageRelation.ImageBeforeText; }
        }
    }

    /// <summary>A push button with an optional image.</summary>
    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions = new SimpleButtonImageOptions(this);
        }

        public SimpleButtonImageOptions ImageOptions { get; }
        public object StyleController { get; set; }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Keeps the namespace that the GUI imports; nothing of it is called.</summary>
    internal static class NamespaceAnchor
    {
    }
}
