// Stand-in for the WinForms list control library (BrightIdeasSoftware), which the package
// registry does not serve: only the members this project calls, written from its callers.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A list whose rows form a tree: the roots, and below each expanded node its children, the
    /// first column indented by depth with a +/- box that a click toggles.
    /// </summary>
    public class TreeListView : ObjectListView
    {
        public delegate bool CanExpandGetterDelegate(object model);
        public delegate IEnumerable ChildrenGetterDelegate(object model);

        /// <summary>Draws nothing itself; its LinePen is used for the tree lines.</summary>
        public class TreeRenderer
        {
            public TreeRenderer()
            {
                LinePen = new Pen(Color.Gray, 1f);
            }

            public Pen LinePen { get; set; }
        }

        private const int LevelWidth = 16;
        private readonly HashSet<object> expanded = new HashSet<object>();

        public TreeListView()
        {
            TreeColumnRenderer = new TreeRenderer();
        }

        public CanExpandGetterDelegate CanExpandGetter { get; set; }
        public ChildrenGetterDelegate ChildrenGetter { get; set; }
        public TreeRenderer TreeColumnRenderer { get; set; }

        /// <summary>The top level models. The collection is kept, so later changes show on a rebuild.</summary>
        public virtual IEnumerable Roots
        {
            get { return source; }
            set { SetObjects(value); }
        }

        public virtual void Expand(object model)
        {
            if (model != null && CanExpand(model))
                expanded.Add(model);
            Rebuild();
        }

        public virtual void Collapse(object model)
        {
            if (model != null)
                expanded.Remove(model);
            Rebuild();
        }

        public virtual void ExpandAll()
        {
            PrepareTree();
            HashSet<object> seen = new HashSet<object>();
            Stack<object> todo = new Stack<object>();
            PushAll(todo, TopLevel());
            while (todo.Count > 0)
            {
                object model = todo.Pop();
                if (model == null || !seen.Add(model) || !CanExpand(model))
                    continue;
                expanded.Add(model);
                PushAll(todo, GetChildren(model));
            }
            Rebuild();
        }

        /// <summary>Reads roots and children again; without preserveState all nodes are collapsed.</summary>
        public virtual void RebuildAll(bool preserveState)
        {
            if (!preserveState)
                expanded.Clear();
            Rebuild();
        }

        public override void ClearObjects()
        {
            expanded.Clear();
            base.ClearObjects();
        }

        private static void PushAll(Stack<object> stack, IEnumerable models)
        {
            if (models != null)
                foreach (object o in models)
                    stack.Push(o);
        }

        /// <summary>Called before the tree is walked, so a subclass can read its data again.</summary>
        protected virtual void PrepareTree()
        {
        }

        protected virtual IEnumerable TopLevel()
        {
            return source;
        }

        protected virtual bool CanExpand(object model)
        {
            if (CanExpandGetter != null)
                return CanExpandGetter(model);
            return ChildrenGetter != null;
        }

        protected virtual IEnumerable GetChildren(object model)
        {
            return ChildrenGetter != null ? ChildrenGetter(model) : null;
        }

        protected override List<Row> CollectRows()
        {
            PrepareTree();
            List<Row> rows = new List<Row>();
            HashSet<object> seen = new HashSet<object>();
            AddRows(rows, seen, TopLevel(), 0);
            AppendExtraRows(rows);
            return rows;
        }

        private void AddRows(List<Row> rows, HashSet<object> seen, IEnumerable models, int level)
        {
            if (models == null)
                return;
            foreach (object model in models)
            {
                if (model == null || !seen.Add(model))
                    continue;
                rows.Add(new Row(model, level));
                if (expanded.Contains(model) && CanExpand(model))
                    AddRows(rows, seen, GetChildren(model), level + 1);
            }
        }

        internal override int TreeIndent(OLVListItem item)
        {
            return (item.level + 1) * LevelWidth;
        }

        internal override bool HandleFirstCellClick(OLVListItem item, int x)
        {
            // x is measured from the cell's left edge; the box sits in the last LevelWidth of the indent.
            int boxLeft = 2 + item.level * LevelWidth;
            if (x < boxLeft || x >= boxLeft + LevelWidth || !CanExpand(item.model))
                return false;
            if (expanded.Contains(item.model))
                Collapse(item.model);
            else
                Expand(item.model);
            return true;
        }

        internal override void DrawTreeGlyph(Graphics g, OLVListItem item, Rectangle area, Color fore)
        {
            Rectangle slot = new Rectangle(area.X + item.level * LevelWidth, area.Y, LevelWidth, area.Height);
            int cx = slot.X + LevelWidth / 2;
            int cy = slot.Y + slot.Height / 2;
            Pen linePen = TreeColumnRenderer != null ? TreeColumnRenderer.LinePen : null;
            if (linePen != null && item.level > 0)
                g.DrawLine(linePen, cx - LevelWidth, cy, cx - 5, cy);
            if (!CanExpand(item.model))
            {
                if (linePen != null)
                    g.DrawLine(linePen, cx - 4, cy, slot.Right - 2, cy);
                return;
            }
            Rectangle box = new Rectangle(cx - 4, cy - 4, 8, 8);
            using (Pen pen = new Pen(fore))
            {
                g.FillRectangle(SystemBrushes.Window, box);
                g.DrawRectangle(Pens.Gray, box);
                g.DrawLine(pen, box.X + 2, cy, box.Right - 2, cy);
                if (!expanded.Contains(item.model))
                    g.DrawLine(pen, cx, box.Y + 2, cx, box.Bottom - 2);
            }
        }
    }

    /// <summary>
    /// A tree built from a flat list: a row's children are the rows whose ParentKeyAspectName
    /// value equals its KeyAspectName value; rows whose parent key equals RootKeyValue are roots.
    /// The list is read again on every rebuild.
    /// </summary>
    public class DataTreeListView : TreeListView
    {
        private Dictionary<string, List<object>> childrenByParentKey = new Dictionary<string, List<object>>();
        private object dataSource;

        public string KeyAspectName { get; set; }
        public string ParentKeyAspectName { get; set; }
        public object RootKeyValue { get; set; }
        /// <summary>
        /// ShowKeyColumns is stored, but nothing here reads it. In the library it decides whether
        /// the key and parent key columns are shown.
        /// </summary>
        public bool ShowKeyColumns { get; set; }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Rebuild();
            }
        }

        private static string KeyText(object key)
        {
            return key == null ? "\0null" : Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        protected override void PrepareTree()
        {
            childrenByParentKey = new Dictionary<string, List<object>>();
            // Only an IEnumerable is read here, so a DataTable or DataSet given as DataSource
            // yields an empty tree. The library resolves such list sources through data binding
            // and shows their rows.
            IEnumerable rows = dataSource as IEnumerable;
            if (rows == null)
                return;
            foreach (object row in rows)
            {
                if (row == null)
                    continue;
                string parent = KeyText(GetMemberValue(row, ParentKeyAspectName));
                List<object> children;
                if (!childrenByParentKey.TryGetValue(parent, out children))
                    childrenByParentKey[parent] = children = new List<object>();
                children.Add(row);
            }
        }

        protected override IEnumerable TopLevel()
        {
            if (dataSource == null)
                return base.TopLevel();
            List<object> roots;
            return childrenByParentKey.TryGetValue(KeyText(RootKeyValue), out roots) ? roots : new List<object>();
        }

        protected override bool CanExpand(object model)
        {
            if (dataSource == null)
                return base.CanExpand(model);
            return childrenByParentKey.ContainsKey(KeyText(GetMemberValue(model, KeyAspectName)));
        }

        protected override IEnumerable GetChildren(object model)
        {
            if (dataSource == null)
                return base.GetChildren(model);
            List<object> children;
            return childrenByParentKey.TryGetValue(KeyText(GetMemberValue(model, KeyAspectName)), out children) ? children : null;
        }
    }
}
