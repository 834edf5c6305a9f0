// Stand-in for the Microsoft Excel host program, reached by the report export through
// Microsoft.Office.Interop.Excel. Excel is not rebuilt: these plain classes keep a workbook's
// cells, merges, row heights and column widths in memory. Saving as CSV writes the cells;
// writing an Excel workbook or a PDF needs Excel, so those throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool DisplayAlerts { get; set; } = true;
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit() => Workbooks.Clear();
    }

    public class Workbooks
    {
        private readonly List<Workbook> open = new List<Workbook>();

        /// <summary>A new workbook with one empty sheet; a template is not read.</summary>
        public Workbook Add(object Template = null)
        {
            var book = new Workbook(this);
            open.Add(book);
            return book;
        }

        internal void Remove(Workbook book) => open.Remove(book);
        internal void Clear() => open.Clear();
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        private readonly Worksheet sheet = new Worksheet();

        internal Workbook(Workbooks owner) { this.owner = owner; }

        public object ActiveSheet => sheet;

        /// <summary>
        /// Writes the active sheet as CSV when FileFormat is xlCSV, or when no format is given and
        /// the file name ends in .csv. Any other format is an Excel workbook, which only the
        /// Excel host can write.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null)
        {
            string path = Filename as string ?? throw new ArgumentException("A file name is needed.", nameof(Filename));
            bool csv = FileFormat is XlFileFormat format
                ? format == XlFileFormat.xlCSV
                : string.Equals(Path.GetExtension(path), ".csv", StringComparison.OrdinalIgnoreCase);
            if (!csv)
                throw new NotSupportedException("Saving an Excel workbook needs Microsoft Excel, which is not present.");
            File.WriteAllText(path, sheet.ToCsv(), Encoding.UTF8);
        }

        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr)
        {
            throw new NotSupportedException("Exporting a PDF needs Microsoft Excel, which is not present.");
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook) => owner.Remove(this);
    }
}
