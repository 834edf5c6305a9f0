// Stand-in for the Microsoft Excel host program (Microsoft.Office.Interop.Excel): a worksheet
// and its ranges, kept in memory. Sizes are in points, as in Excel: rows 15 high and columns
// 48 wide unless set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        internal const double StandardHeight = 15, StandardWidth = 48;

        internal readonly Dictionary<(int Row, int Column), object> Values = new Dictionary<(int, int), object>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        /// <summary>Merged areas as (first row, first column, last row, last column).</summary>
        internal readonly List<(int R1, int C1, int R2, int C2)> Merges = new List<(int, int, int, int)>();
        private readonly Pictures pictures = new Pictures();

        public Worksheet()
        {
            Range = new SheetRanges(this);
            Cells = new Range(this, 1, 1, MaxRows, MaxColumns);
        }

        public string Name { get; set; } = "Sheet1";

        /// <summary>Every cell of the sheet; index it as Cells[row, column].</summary>
        public Range Cells { get; }

        /// <summary>Range["A1", "D1"] or Range[Cells[1, 1], Cells[9, 4]].</summary>
        public SheetRanges Range { get; }

        /// <summary>From A1 (or the first used cell) to the last cell holding a value or merged.</summary>
        public Range UsedRange
        {
            get
            {
                var areas = Values.Keys.Select(k => (k.Row, k.Column, k.Row, k.Column)).Concat(Merges).ToList();
                if (areas.Count == 0) return new Range(this, 1, 1, 1, 1);
                return new Range(this, areas.Min(a => a.Item1), areas.Min(a => a.Item2), areas.Max(a => a.Item3), areas.Max(a => a.Item4));
            }
        }

        public object Pictures(object Index) => pictures;

        public PageSetup PageSetup => new PageSetup(this);

        internal double RowHeight(int row) => RowHeights.TryGetValue(row, out var h) ? h : StandardHeight;
        internal double ColumnWidth(int column) => ColumnWidths.TryGetValue(column, out var w) ? w : StandardWidth;

        /// <summary>Only the first cell of a merged area holds a value.</summary>
        internal bool IsHiddenByMerge(int row, int column) =>
            Merges.Any(m => row >= m.R1 && row <= m.R2 && column >= m.C1 && column <= m.C2 && (row != m.R1 || column != m.C1));

        internal string ToCsv()
        {
            var csv = new StringBuilder();
            if (Values.Count == 0) return "";
            int rows = Values.Keys.Max(k => k.Row), columns = Values.Keys.Max(k => k.Column);
            for (int r = 1; r <= rows; r++)
            {
                for (int c = 1; c <= columns; c++)
                {
                    if (c > 1) csv.Append(',');
                    csv.Append(CsvField(Values.TryGetValue((r, c), out var v) ? Text(v) : ""));
                }
                csv.Append("\r\n");
            }
            return csv.ToString();
        }

        internal static string Text(object value) =>
            value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value?.ToString() ?? "";

        private static string CsvField(string s) =>
            s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;

        /// <summary>"D12" to (12, 4).</summary>
        internal static (int Row, int Column) ParseAddress(string address)
        {
            var match = Regex.Match(address ?? "", @"^\$?([A-Za-z]{1,3})\$?(\d+)$");
            if (!match.Success) throw new ArgumentException("Not a cell address: " + address);
            int column = 0;
            foreach (char ch in match.Groups[1].Value.ToUpperInvariant()) column = column * 26 + (ch - 'A' + 1);
            return (int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture), column);
        }
    }

    /// <summary>What Worksheet.Range is indexed with.</summary>
    public class SheetRanges
    {
        private readonly Worksheet sheet;

        internal SheetRanges(Worksheet sheet) { this.sheet = sheet; }

        /// <summary>The smallest range holding both cells; each is an address or a Range.</summary>
        public Range this[object Cell1, object Cell2]
        {
            get
            {
                var a = Corners(Cell1);
                var b = Corners(Cell2);
                return new Range(sheet, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
            }
        }

        private static (int R1, int C1, int R2, int C2) Corners(object cell)
        {
            if (cell is Range range) return (range.Row1, range.Column1, range.Row2, range.Column2);
            var (row, column) = Worksheet.ParseAddress(cell as string);
            return (row, column, row, column);
        }
    }

    public class PageSetup
    {
        internal PageSetup(Worksheet sheet) { Pages = new Pages(sheet); }

        public Pages Pages { get; }
    }

    public class Pages
    {
        // An A4 page, 842 points high, less top and bottom margins of 54 points.
        private const double PrintableHeight = 842 - 2 * 54;
        private readonly Worksheet sheet;

        internal Pages(Worksheet sheet) { this.sheet = sheet; }

        /// <summary>How many pages the used rows fill, at least one.</summary>
        public int Count
        {
            get
            {
                var used = sheet.UsedRange;
                double height = Enumerable.Range(1, used.Row2).Sum(r => sheet.RowHeight(r));
                return Math.Max(1, (int)Math.Ceiling(height / PrintableHeight));
            }
        }
    }
}
