/*
 * Wraps a ListViewItem with its group, tag, selection flag and the column to sort by, and orders
 * such wrappers through a non-generic IComparer. The comparer sorts a given size column
 * numerically by its sub-item Tag and every other case by sub-item text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Melrevio.Common
{
    public class ListViewSortWrapper
    {
        public ListViewItem SortItem;
        /// <summary>
        /// The group, tag and selection flag only travel with the item; nothing here reads them.
        /// </summary>
        public ListViewGroup NumGroupItem;

        public object TagItem;
        public bool SelectedItem;
        public int SortColumn;
        public ListViewSortWrapper(ListViewItem item, ListViewGroup group, object tag, bool selected, int iColumn)
        {
            NumGroupItem = group;
            
            TagItem = tag;
            SelectedItem = selected;
            SortItem = item;
            SortColumn = iColumn; 
        }

        public string Text
        {
            get { 
                return  SortItem.SubItems[SortColumn].Text;
            }
        }

        public class SortComparer : IComparer
        {
            private bool ascending;
            private int indexColumnSizeFile;
            
            public SortComparer(bool _ascending, int _indexColumnSizeFile)
            {
                ascending = _ascending;
                indexColumnSizeFile = _indexColumnSizeFile;
                
            }

            public int Compare(object x, object y)
            {
                if (x == y) { return 0; }
                // Nulls sort first in both directions, since these results are not flipped for
                // descending order.
                if (x == null) { return -1; }
                if (y == null) { return 1; }

                ListViewSortWrapper a, b;
                if ((a = x as ListViewSortWrapper) == null || (b = y as ListViewSortWrapper) == null) throw new ArgumentException();

                // Numeric order applies only when both wrappers sort by the size column and both
                // sub-item Tags are set; otherwise it falls through to text. Tags 900 and 1024 put
                // 900 first, where the text "1024" would come before "900".
                if (a.SortColumn == indexColumnSizeFile && b.SortColumn == indexColumnSizeFile)
                {
                    object ta = a.SortItem.SubItems[a.SortColumn].Tag;
                    object tb = b.SortItem.SubItems[b.SortColumn].Tag;
                    if (ta != null && tb != null)
                    {
                        Int64 ta64 = Convert.ToInt64(ta);
                        Int64 tb64 = Convert.ToInt64(tb);
                        if (ta64 < tb64)
                            return ascending ? -1 : 1;
                        if (ta64 > tb64)
                            return ascending ? 1 : -1;

                        return 0;
                    }
                }
                string sa = a.SortItem.SubItems[a.SortColumn].Text ?? string.Empty;
                string sb = b.SortItem.SubItems[b.SortColumn].Text ?? string.Empty;
                // Case-insensitive ordinal comparison; descending order negates the result.
                int compResult = String.Compare(sa, sb, StringComparison.OrdinalIgnoreCase);
                return ascending ? compResult : -compResult;
            }
        }
    }
}
