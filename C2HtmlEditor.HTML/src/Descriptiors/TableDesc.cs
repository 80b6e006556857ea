/*
 * Plain data carrier implementing ITableDesc for a new table. Column and row counts are fixed at
 * construction and cannot be set from outside. All other attributes are freely settable and stay
 * at their type defaults until assigned.
 */
using System.Collections.Generic;
using System.Drawing;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.HTML.Descriptiors
{
    public class TableDesc:ITableDesc
    {
        /// <summary>
        /// No range check is made, so zero or negative counts are stored as given.
        /// </summary>
        public TableDesc(
            int cols,
            int rows)
        {
            Cols = cols;
            Rows = rows;
        }
        #region ITableDesc Members

        public int Cols { get; private set; }

        public int Rows { get; private set; }

        public string Align { get; set; }

        public string CellSpacing { get; set; }

        public string CellPadding { get; set; }

        public KeyValuePair<string, bool> Width { get; set; }

        public KeyValuePair<string, bool> Height { get; set; }

        public string BorderSize { get; set; }

        public Color BorderColor { get; set; }

        public Color BackgroundColor { get; set; }

        public string BackgroundPicturePath { get; set; }

        #endregion
    }
}
