// Stand-in for the list control the dialog shows its progress rows in (FastObjectListView,
// ObjectListView, OLVColumn), whose library no registry here serves. Only the members the dialog
// uses: a ListView in virtual mode that shows, per column, the added object's member named by the
// column's AspectName.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Paravit
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public bool FillsFreeSpace { get; set; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            Submenu
        }

        private readonly List<object> objects = new List<object>();

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        /// <summary>
        /// These settings are only stored and change nothing in this stub, unlike ObjectListView,
        /// where for instance UseFiltering turns on filtering of the shown objects.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }

        public bool HeaderUsesThemes { get; set; }

        public bool HeaderWordWrap { get; set; }

        public Color HighlightBackgroundColor { get; set; }

        public Color HighlightForegroundColor { get; set; }

        public bool IncludeColumnHeadersInCopy { get; set; }

        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

        public bool ShowImagesOnSubItems { get; set; }

        public bool UseExplorerTheme { get; set; }

        public bool UseFiltering { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void AddObject(object modelObject)
        {
            objects.Add(modelObject);
            VirtualListSize = objects.Count;
        }

        public void RefreshObject(object modelObject)
        {
            var index = objects.IndexOf(modelObject);
            if (index >= 0) RedrawItems(index, index, false);
        }

        public int GetItemCount()
        {
            return objects.Count;
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            var modelObject = objects[e.ItemIndex];
            var item = new ListViewItem();
            for (var i = 0; i < AllColumns.Count; i++)
            {
                var aspect = modelObject.GetType().GetProperty(AllColumns[i].AspectName ?? "");
                var text = aspect == null ? "" : aspect.GetValue(modelObject)?.ToString() ?? "";
                if (i == 0) item.Text = text;
                else item.SubItems.Add(text);
            }

            e.Item = item;
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
