using System;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Describes one column of a substance editor's table: its name and type in the DataTable, the
    /// header text, the default value of new rows and the checks made when the editor is accepted.
    /// </summary>
    public class StoffenColumn
    {
        /// <summary>
        /// Name of the DataTable column, e.g. "col02".
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Type of the DataTable column; null gives a string column.
        /// </summary>
        public Type ColumnType { get; set; }

        /// <summary>
        /// Header text; also the property name under which a limit range is looked up.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Default value of the column as text; it is converted to the column type.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// When set, a row whose value still equals the "nothing chosen" text is refused.
        /// </summary>
        public bool NeedCheck { get; set; }

        /// <summary>
        /// The "nothing chosen" text of this column; empty means strings.NoData.
        /// </summary>
        public string NoneSelectedString { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// When set, values outside minValue..maxValue are refused (the column must be float).
        /// </summary>
        public bool CheckRange { get; set; }

        public float? minValue { get; set; }

        public float? maxValue { get; set; }
    }
}
