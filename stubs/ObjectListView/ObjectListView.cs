// Stand-in for the WinForms list control library (BrightIdeasSoftware), which the package
// registry does not serve: only the members this project calls, written from its callers.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// Imitates the list control: a flat list of models becomes owner-drawn rows. Columns read each
    /// cell by getter or member name. The control raises click, right-click and tooltip events. An
    /// in-place editor comes from the CellEditStarting handler and goes back to it in
    /// CellEditFinishing.
    /// </summary>
    public delegate object AspectGetterDelegate(object rowObject);
    public delegate object ImageGetterDelegate(object rowObject);
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    /// <summary>
    /// A details list that shows a list of model objects, one row each. The columns (OLVColumn)
    /// say how a cell's text and image are taken from the model.
    /// </summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum CellEditActivateMode { None, SingleClick, DoubleClick }
        public enum ColumnSelectBehaviour { None, Submenu }

        /// <summary>One shown row: the model and its tree depth (0 in a flat list).</summary>
        protected struct Row
        {
            public object Model;
            public int Level;
            public Row(object model, int level) { Model = model; Level = level; }
        }

        internal IEnumerable source;                       // the caller's list (or tree roots), kept as given
        private readonly List<object> extraObjects = new List<object>(); // AddObject'ed models missing from source
        private CellEditEventArgs editing;                 // the edit in progress, if any
        private ToolTip cellTip;
        private Timer cellTipTimer;
        private OLVListItem tipItem;
        private int tipColumn = -1;
        private Point tipPoint;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            OwnerDraw = true;   // cells are drawn here: tree glyphs, images in any column, mapped images
            OverlayText = new TextOverlay();
            AllColumns = new List<OLVColumn>();
        }

        #region Properties

        public CellEditActivateMode CellEditActivation { get; set; }
        public bool UseCellFormatEvents { get; set; }
        /// <summary>
        /// HotItemStyle and OverlayText are only stored: no hot-item styling or overlay text is
        /// drawn here, unlike the library, which draws both.
        /// </summary>
        public HotItemStyle HotItemStyle { get; set; }
        public TextOverlay OverlayText { get; set; }
        public List<OLVColumn> AllColumns { get; set; }
        public Color AlternateRowBackColor { get; set; }
        public bool UseAlternatingBackColors { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }

        /// <summary>Kept as a plain flag: rows are always real items, so setting it changes nothing.</summary>
        public new bool VirtualMode { get; set; }

        // Set by designers, read by nothing.
        public bool CopySelectionOnControlC { get; set; }
        public bool HeaderUsesThemes { get; set; }
        /// <summary>
        /// Here Control+A selects nothing and Control+C copies nothing, unlike the library, where
        /// these flags select every row and copy the selection to the clipboard.
        /// </summary>
        public bool SelectAllOnControlA { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowFilterMenuOnRightClick { get; set; }
        public bool SortGroupItemsByPrimaryColumn { get; set; }
        public bool UseTranslucentHotItem { get; set; }
        public bool UseTranslucentSelection { get; set; }

        #endregion

        #region Events

        public event EventHandler<CellClickEventArgs> CellClick;
        public event EventHandler<CellRightClickEventArgs> CellRightClick;
        public event EventHandler<FormatCellEventArgs> FormatCell;
        public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;
        public event CellEditEventHandler CellEditStarting;
        public event CellEditEventHandler CellEditFinishing;

        #endregion

        #region ISupportInitialize

        public virtual void BeginInit() { }
        public virtual void EndInit() { }

        #endregion

        #region Model list

        /// <summary>Shows the given list. The list itself is kept, so a later BuildList shows its changes.</summary>
        public virtual void SetObjects(IEnumerable collection)
        {
            source = collection;
            extraObjects.Clear();
            BuildList();
        }

        /// <summary>Adds a model; a model already in the shown list gets no second row.</summary>
        public virtual void AddObject(object modelObject)
        {
            if (modelObject != null && !SourceContains(modelObject) && !extraObjects.Contains(modelObject))
                extraObjects.Add(modelObject);
            BuildList();
        }

        public virtual void ClearObjects()
        {
            CancelEditSilently();
            source = null;
            extraObjects.Clear();
            Items.Clear();
        }

        /// <summary>Reads the list again and shows what was added, removed or changed.</summary>
        public virtual void BuildList()
        {
            Rebuild();
        }

        /// <summary>
        /// The argument is ignored and the whole list is read again, so models added to or removed
        /// from the source show too, unlike the library, which refreshes only the rows of the given
        /// models.
        /// </summary>
        public virtual void RefreshObjects(IList modelObjects)
        {
            Rebuild();
        }

        /// <summary>Runs the column getters again for the row of this model, if it is shown.</summary>
        public virtual void RefreshObject(object modelObject)
        {
            OLVListItem item = FindItem(modelObject);
            if (item != null)
                FillItem(item, item.Index);
        }

        public virtual void RefreshItem(OLVListItem olvi)
        {
            if (olvi == null)
                return;
            if (olvi.ListView == this)
                FillItem(olvi, olvi.Index);
            else
                RefreshObject(olvi.model);   // the row was rebuilt since: refresh its model's new row
        }

        public virtual void EnsureModelVisible(object modelObject)
        {
            OLVListItem item = FindItem(modelObject);
            if (item != null)
                item.EnsureVisible();
        }

        private readonly List<object> decorations = new List<object>();

        /// <summary>Keeps the decoration; it is not drawn.</summary>
        public virtual void AddDecoration(object decoration)
        {
            decorations.Add(decoration);
        }

        private bool SourceContains(object model)
        {
            IList list = source as IList;
            if (list != null)
                return list.Contains(model);
            if (source != null)
                foreach (object o in source)
                    if (Equals(o, model))
                        return true;
            return false;
        }

        private OLVListItem FindItem(object model)
        {
            if (model == null)
                return null;
            foreach (ListViewItem lvi in Items)
            {
                OLVListItem item = lvi as OLVListItem;
                if (item != null && Equals(item.model, model))
                    return item;
            }
            return null;
        }

        /// <summary>The rows to show, in order. A tree returns its expanded nodes with their depth.</summary>
        protected virtual List<Row> CollectRows()
        {
            List<Row> rows = new List<Row>();
            if (source != null)
                foreach (object o in source)
                    rows.Add(new Row(o, 0));
            AppendExtraRows(rows);
            return rows;
        }

        protected void AppendExtraRows(List<Row> rows)
        {
            foreach (object o in extraObjects)
                if (!rows.Exists(r => Equals(r.Model, o)))
                    rows.Add(new Row(o, 0));
        }

        /// <summary>
        /// Makes the items match the rows. When the same models are shown in the same order the
        /// items are only filled again; otherwise they are made anew, keeping the selection.
        /// </summary>
        protected void Rebuild()
        {
            List<Row> rows = CollectRows();
            bool same = rows.Count == Items.Count;
            for (int i = 0; same && i < rows.Count; i++)
            {
                OLVListItem item = Items[i] as OLVListItem;
                same = item != null && ReferenceEquals(item.model, rows[i].Model) && item.SubItems.Count == Math.Max(1, Columns.Count);
            }

            BeginUpdate();
            try
            {
                if (same)
                {
                    for (int i = 0; i < rows.Count; i++)
                    {
                        OLVListItem item = (OLVListItem)Items[i];
                        item.level = rows[i].Level;
                        FillItem(item, i);
                    }
                    return;
                }

                if (editing != null && !rows.Exists(r => ReferenceEquals(r.Model, editing.RowObject)))
                    CancelEditSilently();

                List<object> selected = new List<object>();
                foreach (ListViewItem lvi in SelectedItems)
                    if (lvi is OLVListItem)
                        selected.Add(((OLVListItem)lvi).model);
                int top = -1;
                try { if (Items.Count > 0 && TopItem != null) top = TopItem.Index; } catch { }

                Items.Clear();
                OLVListItem[] items = new OLVListItem[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    items[i] = MakeItem(rows[i].Model, rows[i].Level);
                    FillItem(items[i], i);
                }
                Items.AddRange(items);

                foreach (OLVListItem item in items)
                    if (selected.Contains(item.model))
                        item.Selected = true;
                if (top > 0 && top < Items.Count)
                    try { TopItem = Items[top]; } catch { }
            }
            finally
            {
                EndUpdate();
            }
        }

        private OLVListItem MakeItem(object model, int level)
        {
            int n = Math.Max(1, Columns.Count);
            OLVListSubItem[] subs = new OLVListSubItem[n];
            for (int i = 0; i < n; i++)
                subs[i] = new OLVListSubItem();
            OLVListItem item = new OLVListItem(subs);
            item.model = model;
            item.level = level;
            item.UseItemStyleForSubItems = false;
            return item;
        }

        /// <summary>Sets each cell's text, image and colour from the columns, then raises FormatCell.</summary>
        private void FillItem(OLVListItem item, int rowIndex)
        {
            int n = Math.Max(1, Columns.Count);
            while (item.SubItems.Count < n)
                item.SubItems.Add(new OLVListSubItem());
            while (item.SubItems.Count > n)
                item.SubItems.RemoveAt(item.SubItems.Count - 1);
            if (item.imageKeys == null || item.imageKeys.Length != n)
                item.imageKeys = new object[n];

            Color back = (UseAlternatingBackColors && !AlternateRowBackColor.IsEmpty && rowIndex % 2 == 1)
                ? AlternateRowBackColor : BackColor;
            for (int i = 0; i < n; i++)
            {
                OLVColumn column = i < Columns.Count ? Columns[i] as OLVColumn : null;
                ListViewItem.ListViewSubItem sub = item.SubItems[i];
                object value = column != null ? column.GetValue(item.model) : (i == 0 ? item.model : null);
                string text = value == null ? "" : value.ToString();
                if (i == 0)
                    item.Text = text;
                else
                    sub.Text = text;
                item.imageKeys[i] = (column != null && column.ImageGetter != null) ? column.ImageGetter(item.model) : null;
                sub.BackColor = back;
            }
            object key = item.imageKeys[0];
            if (key is string)
                item.ImageKey = (string)key;
            else if (key is int)
                item.ImageIndex = (int)key;

            if (UseCellFormatEvents && FormatCell != null)
            {
                for (int i = 0; i < n; i++)
                {
                    OLVListSubItem sub = item.SubItems[i] as OLVListSubItem;
                    if (sub != null)
                        FormatCell(this, new FormatCellEventArgs(this, item.model, sub));
                }
            }
        }

        internal static object GetMemberValue(object model, string name)
        {
            if (model == null || string.IsNullOrEmpty(name))
                return null;
            Type type = model.GetType();
            PropertyInfo property = null;
            try
            {
                property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            }
            catch (AmbiguousMatchException)
            {
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (p.Name == name) { property = p; break; }
            }
            if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
                return property.GetValue(model, null);
            FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
            return field != null ? field.GetValue(model) : null;
        }

        #endregion

        #region Hit testing

        /// <summary>The bounds of a cell in the list's client coordinates.</summary>
        protected Rectangle GetCellBounds(ListViewItem item, int columnIndex)
        {
            Rectangle row = item.Bounds;
            int x = row.X;
            for (int i = 0; i < columnIndex && i < Columns.Count; i++)
                x += Columns[i].Width;
            int width = columnIndex < Columns.Count ? Columns[columnIndex].Width : row.Width;
            return new Rectangle(x, row.Y, width, row.Height);
        }

        /// <summary>The row and column under a point; column is -1 right of the last column.</summary>
        protected OLVListItem HitCell(Point p, out int columnIndex)
        {
            columnIndex = -1;
            if (Items.Count == 0)
                return null;
            // Rows in details view have one height, so the row follows from the first row's place.
            Rectangle first = Items[0].Bounds;
            if (first.Height <= 0 || p.Y < first.Top)
                return null;
            int index = (p.Y - first.Top) / first.Height;
            if (index >= Items.Count)
                return null;
            OLVListItem hit = Items[index] as OLVListItem;
            if (hit == null)
                return null;
            int x = hit.Bounds.X;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (p.X >= x && p.X < x + Columns[i].Width)
                {
                    columnIndex = i;
                    break;
                }
                x += Columns[i].Width;
            }
            return hit;
        }

        /// <summary>Width in front of the image and text of the first cell (tree indent and glyph).</summary>
        internal virtual int TreeIndent(OLVListItem item)
        {
            return 0;
        }

        /// <summary>A left click in the first cell, before CellClick; true when it was used (tree toggle).</summary>
        internal virtual bool HandleFirstCellClick(OLVListItem item, int x)
        {
            return false;
        }

        #endregion

        #region Mouse

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            int col;
            OLVListItem item = HitCell(e.Location, out col);
            if (item == null)
                return;
            if (col == 0 && HandleFirstCellClick(item, e.X - GetCellBounds(item, 0).X))
                return;
            if (CellClick != null)
                CellClick(this, new CellClickEventArgs(this, item.model, col >= 0 ? Columns[col] as OLVColumn : null));
            if (CellEditActivation == CellEditActivateMode.SingleClick)
                StartCellEditLater(item, col);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left || CellEditActivation != CellEditActivateMode.DoubleClick)
                return;
            int col;
            OLVListItem item = HitCell(e.Location, out col);
            if (item != null)
                StartCellEditLater(item, col);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right)
                return;
            int col;
            OLVListItem item = HitCell(e.Location, out col);
            CellRightClickEventArgs args = new CellRightClickEventArgs(this, item != null ? item.model : null);
            if (CellRightClick != null)
                CellRightClick(this, args);
            // The list's own ContextMenuStrip is shown by the control itself.
            if (args.MenuStrip != null && args.MenuStrip != ContextMenuStrip)
                args.MenuStrip.Show(this, e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (CellToolTipShowing == null)
                return;
            int col;
            OLVListItem item = HitCell(e.Location, out col);
            if (item == tipItem && col == tipColumn)
                return;
            if (cellTip == null)
            {
                cellTip = new ToolTip();
                cellTipTimer = new Timer { Interval = 600 };
                cellTipTimer.Tick += ShowCellTip;
            }
            cellTip.Hide(this);
            cellTipTimer.Stop();
            tipItem = item;
            tipColumn = col;
            tipPoint = e.Location;
            if (item != null)
                cellTipTimer.Start();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (cellTip != null)
            {
                cellTipTimer.Stop();
                cellTip.Hide(this);
                tipItem = null;
                tipColumn = -1;
            }
        }

        private void ShowCellTip(object sender, EventArgs e)
        {
            cellTipTimer.Stop();
            if (tipItem == null || tipItem.ListView != this || CellToolTipShowing == null)
                return;
            ToolTipShowingEventArgs args = new ToolTipShowingEventArgs(tipItem.model);
            CellToolTipShowing(this, args);
            if (!string.IsNullOrEmpty(args.Text))
                cellTip.Show(args.Text, this, tipPoint.X + 12, tipPoint.Y + 20, 8000);
        }

        #endregion

        #region Cell editing

        private void StartCellEditLater(OLVListItem item, int col)
        {
            OLVColumn column = col >= 0 ? Columns[col] as OLVColumn : null;
            if (column == null || !column.IsEditable || CellEditStarting == null)
                return;
            // After the mouse event has finished, so the list does not take the focus back.
            if (!IsHandleCreated || IsDisposed)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                if (item.ListView == this && col < Columns.Count && Columns[col] == column)
                    StartCellEdit(item, col);
            });
        }

        /// <summary>Asks CellEditStarting for an editor and places it over the cell.</summary>
        protected void StartCellEdit(OLVListItem item, int col)
        {
            FinishCellEdit(false);
            OLVColumn column = (OLVColumn)Columns[col];
            item.EnsureVisible();
            Rectangle bounds = GetCellBounds(item, col);
            CellEditEventArgs args = new CellEditEventArgs(column, item, bounds, column.GetValue(item.model), null);
            if (CellEditStarting != null)
                CellEditStarting(this, args);
            // Control starts out null here, so a handler that sets no editor cancels the edit;
            // without a handler no edit starts at all. The library instead hands the handler a
            // default editor chosen by the value's type.
            if (args.Cancel || args.Control == null)
                return;

            Control editor = args.Control;
            editing = args;
            if (cellTip != null)
            {
                cellTipTimer.Stop();
                cellTip.Hide(this);
            }
            editor.Bounds = bounds;
            Controls.Add(editor);
            editor.BringToFront();
            editor.KeyDown += EditorKeyDown;
            editor.LostFocus += EditorLostFocus;
            editor.Focus();
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter ends the edit; Escape does not cancel it here, unlike the library.
            if (e.KeyCode != Keys.Enter)
                return;
            e.Handled = true;
            e.SuppressKeyPress = true;
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke((MethodInvoker)delegate { FinishCellEdit(true); });
        }

        private void EditorLostFocus(object sender, EventArgs e)
        {
            Control editor = (Control)sender;
            // Checked later: focus may only have moved to a part of the editor itself.
            if (!IsHandleCreated || IsDisposed)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                if (editing != null && editing.Control == editor && !editor.ContainsFocus)
                    FinishCellEdit(false);
            });
        }

        /// <summary>Raises CellEditFinishing with the editor of the started edit, then removes the editor.</summary>
        private void FinishCellEdit(bool focusList)
        {
            CellEditEventArgs started = editing;
            if (started == null)
                return;
            editing = null;
            Control editor = started.Control;
            editor.KeyDown -= EditorKeyDown;
            editor.LostFocus -= EditorLostFocus;

            CellEditEventArgs args = new CellEditEventArgs(started.Column, started.ListViewItem, started.CellBounds, started.Value, editor);
            if (CellEditFinishing != null)
                CellEditFinishing(this, args);

            Controls.Remove(editor);
            editor.Dispose();
            // Only the row is redrawn from the model: unlike the library, which writes the edited
            // value back to the model through the column, the CellEditFinishing handler must store
            // the value itself.
            if (!args.Cancel)
                RefreshObject(args.RowObject);
            if (focusList)
                Focus();
        }

        private void CancelEditSilently()
        {
            CellEditEventArgs started = editing;
            if (started == null)
                return;
            editing = null;
            started.Control.KeyDown -= EditorKeyDown;
            started.Control.LostFocus -= EditorLostFocus;
            Controls.Remove(started.Control);
            started.Control.Dispose();
        }

        #endregion

        #region Drawing

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // In details view every cell is drawn in OnDrawSubItem.
            e.DrawDefault = View != View.Details || !(e.Item is OLVListItem);
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            OLVListItem item = e.Item as OLVListItem;
            if (item == null || e.ColumnIndex >= Columns.Count)
            {
                e.DrawDefault = true;
                return;
            }
            Graphics g = e.Graphics;
            Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, Columns[e.ColumnIndex].Width, e.Bounds.Height);
            bool selected = item.Selected && (ContainsFocus || !HideSelection);
            Color back = selected ? (HighlightBackgroundColor.IsEmpty ? SystemColors.Highlight : HighlightBackgroundColor) : e.SubItem.BackColor;
            Color fore = selected ? (HighlightForegroundColor.IsEmpty ? SystemColors.HighlightText : HighlightForegroundColor) : e.SubItem.ForeColor;
            using (SolidBrush brush = new SolidBrush(back))
                g.FillRectangle(brush, r);

            int x = r.X + 2;
            if (e.ColumnIndex == 0)
            {
                int indent = TreeIndent(item);
                if (indent > 0)
                    DrawTreeGlyph(g, item, new Rectangle(x, r.Y, indent, r.Height), fore);
                x += indent;
            }

            object key = item.imageKeys != null && e.ColumnIndex < item.imageKeys.Length ? item.imageKeys[e.ColumnIndex] : null;
            int imageIndex = -1;
            // Only int and string results of ImageGetter are drawn here; the library also accepts
            // an Image itself.
            if (SmallImageList != null && key != null)
                imageIndex = key is int ? (int)key : SmallImageList.Images.IndexOfKey(key.ToString());
            if (imageIndex >= 0 && imageIndex < SmallImageList.Images.Count)
            {
                Size size = SmallImageList.ImageSize;
                SmallImageList.Draw(g, x, r.Y + (r.Height - size.Height) / 2, imageIndex);
                x += size.Width + 2;
            }

            Rectangle rest = new Rectangle(x, r.Y, Math.Max(0, r.Right - x), r.Height);
            OLVColumn column = Columns[e.ColumnIndex] as OLVColumn;
            MappedImageRenderer mapped = column != null ? column.Renderer as MappedImageRenderer : null;
            if (mapped != null)
            {
                mapped.Render(g, rest, e.SubItem.Text);
                return;
            }

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
                                    TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            HorizontalAlignment align = Columns[e.ColumnIndex].TextAlign;
            if (align == HorizontalAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
            else if (align == HorizontalAlignment.Right) flags |= TextFormatFlags.Right;
            TextRenderer.DrawText(g, e.SubItem.Text, e.SubItem.Font ?? Font, rest, fore, flags);
        }

        /// <summary>Draws the tree part (indent, lines, +/- box) in front of the first cell.</summary>
        internal virtual void DrawTreeGlyph(Graphics g, OLVListItem item, Rectangle area, Color fore)
        {
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (cellTipTimer != null) cellTipTimer.Dispose();
                if (cellTip != null) cellTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A column that takes its cell value from the model by AspectGetter or AspectName.</summary>
    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
            IsEditable = true;
            Sortable = true;
        }

        public OLVColumn(string title, string aspectName) : this()
        {
            Text = title;
            AspectName = aspectName;
        }

        /// <summary>Name of a public property or field of the model, used when there is no AspectGetter.</summary>
        public string AspectName { get; set; }
        public AspectGetterDelegate AspectGetter { get; set; }
        /// <summary>Returns a key (string) or an index (int) into the list's SmallImageList.</summary>
        public ImageGetterDelegate ImageGetter { get; set; }
        public bool IsEditable { get; set; }
        /// <summary>
        /// Only stored: a header click never sorts here, unlike the library, which sorts the rows
        /// by a sortable column when its header is clicked.
        /// </summary>
        public bool Sortable { get; set; }
        /// <summary>
        /// Only stored: cell text is always drawn on one line with an ellipsis, where the library
        /// wraps it.
        /// </summary>
        public bool WordWrap { get; set; }
        public HorizontalAlignment HeaderTextAlign { get; set; }
        /// <summary>A MappedImageRenderer draws the cell; other renderers are kept only.</summary>
        public object Renderer { get; set; }

        internal object GetValue(object model)
        {
            if (model == null)
                return null;
            if (AspectGetter != null)
                return AspectGetter(model);
            // Only a single public property or field is read here; the library also follows dotted
            // paths and calls parameterless methods.
            return ObjectListView.GetMemberValue(model, AspectName);
        }
    }

    public class OLVListItem : ListViewItem
    {
        internal object model;
        internal int level;
        internal object[] imageKeys;

        internal OLVListItem(OLVListSubItem[] subItems) : base(subItems, -1) { }
    }

    public class OLVListSubItem : ListViewItem.ListViewSubItem
    {
        public OLVListSubItem() { }
    }

    #region Event arguments

    public class CellEditEventArgs : EventArgs
    {
        internal CellEditEventArgs(OLVColumn column, OLVListItem item, Rectangle cellBounds, object value, Control control)
        {
            Column = column;
            ListViewItem = item;
            RowObject = item != null ? item.model : null;
            CellBounds = cellBounds;
            Value = value;
            Control = control;
        }

        public object RowObject { get; private set; }
        public OLVColumn Column { get; private set; }
        /// <summary>The cell's value when the edit started.</summary>
        public object Value { get; private set; }
        public Rectangle CellBounds { get; private set; }
        /// <summary>The editor: set by the CellEditStarting handler, handed back in CellEditFinishing.</summary>
        public Control Control { get; set; }
        public bool Cancel { get; set; }
        public OLVListItem ListViewItem { get; private set; }
    }

    public class CellClickEventArgs : EventArgs
    {
        internal CellClickEventArgs(ObjectListView listView, object model, OLVColumn column)
        {
            ListView = listView;
            Model = model;
            Column = column;
        }

        public object Model { get; private set; }
        public ObjectListView ListView { get; private set; }
        public OLVColumn Column { get; private set; }
    }

    public class CellRightClickEventArgs : EventArgs
    {
        internal CellRightClickEventArgs(ObjectListView listView, object model)
        {
            ListView = listView;
            Model = model;
        }

        /// <summary>The row's model, or null when no row was hit.</summary>
        public object Model { get; private set; }
        public ObjectListView ListView { get; private set; }
        /// <summary>Set by the handler: this menu is shown at the mouse.</summary>
        public ContextMenuStrip MenuStrip { get; set; }
    }

    public class FormatCellEventArgs : EventArgs
    {
        internal FormatCellEventArgs(ObjectListView listView, object model, OLVListSubItem subItem)
        {
            ListView = listView;
            Model = model;
            SubItem = subItem;
        }

        public object Model { get; private set; }
        public ObjectListView ListView { get; private set; }
        public OLVListSubItem SubItem { get; private set; }
    }

    public class ToolTipShowingEventArgs : EventArgs
    {
        internal ToolTipShowingEventArgs(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }
        /// <summary>Set by the handler: the tooltip text; empty shows none.</summary>
        public string Text { get; set; }
    }

    #endregion
}
