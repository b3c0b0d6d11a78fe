// Stand-in for FarPoint Spread for Windows Forms, which no registry serves: only the members that Common calls.
using System.Collections.Generic;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// A sheet, reduced to its columns.
    /// </summary>
    public class SheetView
    {
        private readonly Columns oColumns = new Columns();

        /// <summary>
        /// Number of columns; setting it adds empty columns or drops them from the end.
        /// </summary>
        public int ColumnCount
        {
            get { return oColumns.lstColumns.Count; }
            set
            {
                while (oColumns.lstColumns.Count < value)
                {
                    oColumns.lstColumns.Add(new Column());
                }
                oColumns.lstColumns.RemoveRange(value, oColumns.lstColumns.Count - value);
            }
        }

        /// <summary>
        /// The sheet's columns.
        /// </summary>
        public Columns Columns
        {
            get { return oColumns; }
        }
    }

    /// <summary>
    /// The columns of a sheet.
    /// </summary>
    public class Columns
    {
        internal readonly List<Column> lstColumns = new List<Column>();

        /// <summary>
        /// The column at the given index.
        /// </summary>
        public Column Get(int iIndex)
        {
            return lstColumns[iIndex];
        }
    }

    /// <summary>
    /// One column of a sheet.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Any value the caller attaches to the column.
        /// </summary>
        public object Tag { get; set; }
    }
}
