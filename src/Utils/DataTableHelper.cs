using System.Data;

namespace TorvoVo.Utils
{
    /// <summary>
    /// Index mapping between a DataTable and a grid bound to it: deleted rows stay in the table's
    /// Rows until AcceptChanges but are not shown, so a grid (view) row index counts only the
    /// rows that are not deleted.
    /// </summary>
    public static class DataTableHelper
    {
        /// <summary>
        /// The index in table.Rows of the row shown at viewRowIndex; past the last shown row it is
        /// table.Rows.Count (where a row is appended).
        /// </summary>
        public static int GetRowIndex(this DataTable table, int viewRowIndex)
        {
            int viewIndex = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i].RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (viewIndex == viewRowIndex)
                {
                    return i;
                }
                viewIndex++;
            }
            return table.Rows.Count;
        }

        /// <summary>The grid (view) index of the row at rowIndex in table.Rows.</summary>
        public static int GetViewRowIndex(this DataTable table, int rowIndex)
        {
            int viewIndex = 0;
            for (int i = 0; i < rowIndex; i++)
            {
                if (table.Rows[i].RowState != DataRowState.Deleted)
                {
                    viewIndex++;
                }
            }
            return viewIndex;
        }

        /// <summary>The number of rows that are not deleted (the rows a grid shows).</summary>
        public static int GetRowCountWithoutDeleteRows(this DataTable table)
        {
            int count = 0;
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
