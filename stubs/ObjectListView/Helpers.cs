// Stand-in for the WinForms list control library (BrightIdeasSoftware), which the package
// registry does not serve: only the members this project calls, written from its callers.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace BrightIdeasSoftware
{
    /// <summary>Draws a cell as the bitmap mapped to its text; text without a mapping draws nothing.</summary>
    public class MappedImageRenderer
    {
        private readonly Dictionary<string, Image> map = new Dictionary<string, Image>();

        /// <summary>Pairs of key and image: key1, image1, key2, image2, ...</summary>
        public MappedImageRenderer(object[] keyImagePairs)
        {
            if (keyImagePairs == null)
                return;
            for (int i = 0; i + 1 < keyImagePairs.Length; i += 2)
            {
                Image image = keyImagePairs[i + 1] as Image;
                if (keyImagePairs[i] != null && image != null)
                    map[Convert.ToString(keyImagePairs[i])] = image;
            }
        }

        internal void Render(Graphics g, Rectangle bounds, string key)
        {
            Image image;
            if (key == null || !map.TryGetValue(key, out image) || bounds.Width <= 0 || bounds.Height <= 0)
                return;
            // Scaled down to the row height if needed, keeping the aspect ratio.
            float scale = Math.Min(1f, Math.Min((float)(bounds.Height - 2) / image.Height, (float)bounds.Width / image.Width));
            int w = Math.Max(1, (int)(image.Width * scale));
            int h = Math.Max(1, (int)(image.Height * scale));
            g.DrawImage(image, new Rectangle(bounds.X, bounds.Y + (bounds.Height - h) / 2, w, h));
        }
    }

    /// <summary>Only constructed by a designer; draws nothing.</summary>
    public class DescribedTaskRenderer
    {
    }

    /// <summary>Text settings for an overlay; kept only.</summary>
    public class TextOverlay
    {
        public Font Font { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; }
    }

    /// <summary>Style of the row under the mouse; kept only.</summary>
    public class HotItemStyle
    {
        public object Decoration { get; set; }
    }

    /// <summary>A border around a row; kept only.</summary>
    public class RowBorderDecoration
    {
        public Pen BorderPen { get; set; }
        public Size BoundsPadding { get; set; }
        public float CornerRounding { get; set; }
    }

    /// <summary>A border around the cell being edited; kept only.</summary>
    public class EditingCellBorderDecoration
    {
        public EditingCellBorderDecoration() { }

        public EditingCellBorderDecoration(bool useLightBox)
        {
            UseLightbox = useLightBox;
        }

        public bool UseLightbox { get; set; }
    }

    /// <summary>Only constructed by a designer.</summary>
    public class FastObjectListDataSource : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A typed view on an ObjectListView whose models are of type T.</summary>
    public class TypedObjectListView<T>
    {
        public TypedObjectListView(ObjectListView olv)
        {
            ListView = olv;
        }

        public ObjectListView ListView { get; private set; }

        /// <summary>
        /// Gives each column that has an AspectName but no AspectGetter a getter that reads that
        /// property or public field of T. Columns added later are not affected.
        /// </summary>
        public void GenerateAspectGetters()
        {
            foreach (object header in ListView.Columns)
            {
                OLVColumn column = header as OLVColumn;
                if (column == null || column.AspectGetter != null || string.IsNullOrEmpty(column.AspectName))
                    continue;
                PropertyInfo property = typeof(T).GetProperty(column.AspectName, BindingFlags.Public | BindingFlags.Instance);
                FieldInfo field = typeof(T).GetField(column.AspectName, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
                    column.AspectGetter = row => row == null ? null : property.GetValue(row, null);
                else if (field != null)
                    column.AspectGetter = row => row == null ? null : field.GetValue(row);
            }
        }
    }
}
