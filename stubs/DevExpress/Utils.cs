// Stand-in for the vendor's WinForms suite, shared pieces (tooltips, appearances, image collections): a small working replacement written from the GUI's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DevExpress.Utils
{
    /// <summary>A flag that can also be left to its default.</summary>
    public enum DefaultBoolean { Default, True, False }

    /// <summary>Horizontal alignment of a text.</summary>
    public enum HorzAlignment { Default, Near, Center, Far }

    /// <summary>One line of a tooltip.</summary>
    public class ToolTipItem
    {
        public string Text { get; set; }
        public int LeftIndent { get; set; }
    }

    /// <summary>A title line of a tooltip.</summary>
    public class ToolTipTitleItem : ToolTipItem
    {
    }

    /// <summary>The lines of a tooltip.</summary>
    public class ToolTipItemCollection : List<ToolTipItem>
    {
        /// <summary>Adds a line that holds the text.</summary>
        public void Add(string text)
        {
            Add(new ToolTipItem { Text = text });
        }
    }

    /// <summary>A tooltip of several lines.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();

        /// <summary>The lines, one a line.</summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, Items.Select(i => i.Text));
        }
    }

    /// <summary>Which appearance settings apply.</summary>
    public class AppearanceOptions
    {
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Text layout of an appearance.</summary>
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Colours and text layout of a painted element.</summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    /// <summary>The images of a collection, each with an optional key.</summary>
    public class ImageCollectionImages : List<Image>
    {
        private readonly Dictionary<int, string> keys = new Dictionary<int, string>();

        /// <summary>Names the image at index.</summary>
        public void SetKeyName(int index, string name)
        {
            keys[index] = name;
        }
    }

    /// <summary>Images of one size that items pick by index.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        private ImageCollectionStreamer stream;

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            container.Add(this);
        }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        /// <summary>Replaces the images with the ImageSize tiles of the streamer's strip, left to right.</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return stream; }
            set
            {
                stream = value;
                Images.Clear();
                Bitmap strip = value?.Strip;
                for (int x = 0; strip != null && x + ImageSize.Width <= strip.Width; x += ImageSize.Width)
                {
                    Images.Add(strip.Clone(new Rectangle(x, 0, ImageSize.Width, Math.Min(ImageSize.Height, strip.Height)), strip.PixelFormat));
                }
            }
        }

        public void AddImage(Image image)
        {
            Images.Add(image);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>The stored images of a collection: one strip of tiles side by side.</summary>
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(Bitmap strip)
        {
            Strip = strip;
        }

        public Bitmap Strip { get; }
    }

    /// <summary>Reads a streamer from the bytes of its strip image, as a resource file holds it.</summary>
    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is byte[] bytes ? new ImageCollectionStreamer(new Bitmap(new MemoryStream(bytes))) : base.ConvertFrom(context, culture, value);
        }
    }
}
