// Stand-in for ObjectListView (BrightIdeasSoftware), which no registry reached here serves: a
// ListView of model objects with aspect columns, text filtering and dragging of the selected models.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    public delegate string AspectToStringConverterDelegate(object value);

    public delegate object ImageGetterDelegate(object rowObject);

    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    /// <summary>A column that shows one aspect of each model: AspectGetter, else the AspectName property.</summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public AspectGetterDelegate AspectGetter { get; set; }

        public AspectToStringConverterDelegate AspectToStringConverter { get; set; }

        public ImageGetterDelegate ImageGetter { get; set; }

        public bool FillsFreeSpace { get; set; }

        public string GetStringValue(object model)
        {
            object value = AspectGetter != null ? AspectGetter(model)
                : string.IsNullOrEmpty(AspectName) ? null : model.GetType().GetProperty(AspectName)?.GetValue(model, null);
            if (AspectToStringConverter != null)
                return AspectToStringConverter(value);
            return value == null ? "" : value.ToString();
        }
    }

    /// <summary>Keeps the models of which some column's text contains the given text, ignoring case.</summary>
    public class TextMatchFilter : IModelFilter
    {
        private readonly ObjectListView listView;
        private readonly string text;

        private TextMatchFilter(ObjectListView listView, string text)
        {
            this.listView = listView;
            this.text = text ?? "";
        }

        public static TextMatchFilter Contains(ObjectListView listView, string text)
        {
            return new TextMatchFilter(listView, text);
        }

        public bool Filter(object modelObject)
        {
            return listView.AllColumns.Any(c => c.GetStringValue(modelObject).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }

    /// <summary>Renderer that highlights the filter's text; this stand-in draws the cells plainly.</summary>
    public class HighlightTextRenderer
    {
        public HighlightTextRenderer(TextMatchFilter filter)
        {
            Filter = filter;
        }

        public TextMatchFilter Filter { get; private set; }
    }

    /// <summary>The data of a drag from the list: the selected models.</summary>
    public class OLVDataObject : DataObject
    {
        public OLVDataObject(IList modelObjects)
        {
            ModelObjects = modelObjects;
        }

        public IList ModelObjects { get; private set; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        private List<object> objects = new List<object>();
        private IModelFilter modelFilter;
        private List<object> pressedSelection;

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
        }

        public List<OLVColumn> AllColumns { get; private set; }

        /// <summary>
        /// Only kept in this stub, which has no cell editing; in ObjectListView, true makes the
        /// cell editor cover the whole cell.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }

        /// <summary>
        /// Only kept here; ObjectListView draws this message over a list that shows no rows.
        /// </summary>
        public string EmptyListMsg { get; set; }

        /// <summary>
        /// Only kept here; in ObjectListView it lets the user collapse groups.
        /// </summary>
        public bool HasCollapsibleGroups { get; set; }

        public bool IsSimpleDragSource { get; set; }

        public bool UseFiltering { get; set; }

        /// <summary>The list draws its items itself in this stand-in.</summary>
        public new bool OwnerDraw { get; set; }

        public HighlightTextRenderer DefaultRenderer { get; set; }

        /// <summary>All models, filtered or not.</summary>
        public IEnumerable Objects
        {
            get { return objects; }
            set
            {
                objects = value == null ? new List<object>() : value.Cast<object>().ToList();
                BuildList();
            }
        }

        public IModelFilter ModelFilter
        {
            get { return modelFilter; }
            set
            {
                modelFilter = value;
                BuildList();
            }
        }

        public void ClearObjects()
        {
            Objects = null;
        }

        public void RemoveObject(object modelObject)
        {
            RemoveObjects(new[] { modelObject });
        }

        public void RemoveObjects(ICollection modelObjects)
        {
            objects.RemoveAll(o => modelObjects.Cast<object>().Contains(o));
            BuildList();
        }

        public void SelectObjects(IList modelObjects)
        {
            foreach (ListViewItem item in Items)
                item.Selected = modelObjects.Contains(item.Tag);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void BuildList()
        {
            BeginUpdate();
            Items.Clear();
            List<OLVColumn> columns = Columns.OfType<OLVColumn>().ToList();
            foreach (object model in objects.Where(o => !UseFiltering || modelFilter == null || modelFilter.Filter(o)))
            {
                ListViewItem item = new ListViewItem(columns.Select(c => c.GetStringValue(model)).ToArray()) { Tag = model };
                // Only the first column with an ImageGetter sets the row's image, and its result
                // must convert to an int, whereas ObjectListView also takes an image key string.
                OLVColumn imageColumn = columns.FirstOrDefault(c => c.ImageGetter != null);
                if (imageColumn != null)
                    item.ImageIndex = Convert.ToInt32(imageColumn.ImageGetter(model));
                Items.Add(item);
            }
            EndUpdate();
            FillFreeSpace();
        }

        private void FillFreeSpace()
        {
            OLVColumn filler = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.FillsFreeSpace);
            if (filler != null)
                filler.Width = Math.Max(30, ClientSize.Width - Columns.Cast<ColumnHeader>().Where(c => c != filler).Sum(c => c.Width));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FillFreeSpace();
        }

        /// <summary>A press on a selected item keeps the whole selection for a drag, as Windows' list does.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            ListViewItem item = GetItemAt(e.X, e.Y);
            pressedSelection = item != null && item.Selected ? SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToList() : null;
            base.OnMouseDown(e);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            List<object> models = pressedSelection ?? SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToList();
            if (pressedSelection != null)
                SelectObjects(models);
            if (IsSimpleDragSource && models.Count > 0)
            {
                DoDragDrop(new OLVDataObject(models), DragDropEffects.Move | DragDropEffects.Copy);
                // The drag took the button's release, which Mono's list waits for to let its pressed row go.
                object itemControl = typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this);
                itemControl?.GetType().GetMethod("ResetMouseState", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(itemControl, null);
            }
        }
    }
}
