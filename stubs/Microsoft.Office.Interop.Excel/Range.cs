// Stand-in for the Microsoft Excel host program (Microsoft.Office.Interop.Excel): a block of
// cells of a worksheet with its font, borders and layout. Values, merges, row heights and
// column widths go to the sheet; font, alignment and borders stay with this Range object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet sheet;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            this.sheet = sheet;
            Row1 = row1; Column1 = column1; Row2 = row2; Column2 = column2;
        }

        internal int Row1 { get; }
        internal int Column1 { get; }
        internal int Row2 { get; }
        internal int Column2 { get; }

        public Font Font { get; } = new Font();
        public Borders Borders { get; } = new Borders();
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }
        public bool WrapText { get; set; }

        /// <summary>The cells of this range, to index as Cells[row, column].</summary>
        public Range Cells => this;

        /// <summary>Whole columns from this range's first to its last column.</summary>
        public Range EntireColumn => new Range(sheet, 1, Column1, Worksheet.MaxRows, Column2);

        /// <summary>
        /// The cell at row and column counted from this range's top-left cell (1, 1); it may lie
        /// outside the range. Assigning to it sets that cell's value.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get => Cell(RowIndex, ColumnIndex);
            set => Cell(RowIndex, ColumnIndex).Value2 = (object)value;
        }

        private Range Cell(object rowIndex, object columnIndex)
        {
            int row = Row1 + Convert.ToInt32(rowIndex) - 1, column = Column1 + Convert.ToInt32(columnIndex) - 1;
            return new Range(sheet, row, column, row, column);
        }

        /// <summary>The first cell's value; setting fills every cell not covered by a merge.</summary>
        public object Value2
        {
            get => sheet.Values.TryGetValue((Row1, Column1), out var v) ? v : null;
            set
            {
                for (int r = Row1; r <= Row2; r++)
                    for (int c = Column1; c <= Column2; c++)
                    {
                        if (sheet.IsHiddenByMerge(r, c)) continue;
                        if (value == null) sheet.Values.Remove((r, c));
                        else sheet.Values[(r, c)] = value;
                    }
            }
        }

        /// <summary>Height of the first row; setting sets every row of the range.</summary>
        public double RowHeight
        {
            get => sheet.RowHeight(Row1);
            set { for (int r = Row1; r <= Row2; r++) sheet.RowHeights[r] = value; }
        }

        /// <summary>Sum of the column widths.</summary>
        public double Width => Enumerable.Range(Column1, Column2 - Column1 + 1).Sum(c => sheet.ColumnWidth(c));

        /// <summary>Merges the range into one cell, or with Across each row into one cell.</summary>
        public void Merge(object Across)
        {
            if (Across is bool across && across)
                for (int r = Row1; r <= Row2; r++) MergeArea(r, r);
            else
                MergeArea(Row1, Row2);
        }

        private void MergeArea(int row1, int row2)
        {
            sheet.Merges.RemoveAll(m => m.R1 <= row2 && m.R2 >= row1 && m.C1 <= Column2 && m.C2 >= Column1);
            sheet.Merges.Add((row1, Column1, row2, Column2));
            // A merged area keeps the first cell's value only.
            for (int r = row1; r <= row2; r++)
                for (int c = Column1; c <= Column2; c++)
                    if (r != row1 || c != Column1) sheet.Values.Remove((r, c));
        }

        /// <summary>
        /// Fits each column of the range to its longest text, reckoned at 6 points a character
        /// (11 pt Calibri) plus a margin. Cells merged across columns do not count, as in Excel.
        /// </summary>
        public void AutoFit()
        {
            for (int c = Column1; c <= Column2; c++)
            {
                var lengths = sheet.Values
                    .Where(kv => kv.Key.Column == c && kv.Key.Row >= Row1 && kv.Key.Row <= Row2
                                 && !sheet.Merges.Any(m => m.R1 == kv.Key.Row && m.C1 == c && m.C2 > m.C1))
                    .Select(kv => Worksheet.Text(kv.Value).Split('\n').Max(line => line.Length))
                    .ToList();
                if (lengths.Count > 0) sheet.ColumnWidths[c] = lengths.Max() * 6.0 + 8;
            }
        }
    }

    public class Font
    {
        public double Size { get; set; } = 11;
        public bool Bold { get; set; }
    }

    public class Borders
    {
        private readonly Dictionary<XlBordersIndex, Border> edges = new Dictionary<XlBordersIndex, Border>();

        /// <summary>Setting it sets every edge.</summary>
        public XlLineStyle LineStyle
        {
            get => lineStyle;
            set { lineStyle = value; foreach (var edge in edges.Values) edge.LineStyle = value; }
        }
        private XlLineStyle lineStyle = XlLineStyle.xlLineStyleNone;

        /// <summary>Setting it sets every edge.</summary>
        public double Weight
        {
            get => weight;
            set { weight = value; foreach (var edge in edges.Values) edge.Weight = value; }
        }
        private double weight;

        public Border this[XlBordersIndex Index] =>
            edges.TryGetValue(Index, out var edge) ? edge : edges[Index] = new Border { LineStyle = lineStyle, Weight = weight };
    }

    public class Border
    {
        public XlLineStyle LineStyle { get; set; }
        public double Weight { get; set; }
    }
}
