// Stand-in for Microsoft Excel itself, the COM server behind Microsoft.Office.Interop.Excel.
// Not the real thing: an in-memory workbook whose SaveCopyAs/Save write a plain .xlsx (sheet names and
// cell values only, through the MiniExcel package) and whose Workbooks.Open reads one back.
// stubs/native/winapi.c (libole32.so) creates ApplicationClass when the program asks COM for Excel's class id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MiniExcelLibs;
using MiniExcelLibs.OpenXml;

namespace Microsoft.Office.Interop.Excel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), Guid("00024500-0000-0000-C000-000000000046")]
    public class ApplicationClass : Application
    {
        readonly WorkbooksClass workbooks = new WorkbooksClass();

        /// <summary>
        /// Has no effect in this stub, as no window exists; setting Visible on Excel shows its
        /// window.
        /// </summary>
        public bool Visible { get; set; }
        public Workbooks Workbooks => workbooks;

        public void Quit()
        {
            workbooks.Close();
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class WorkbooksClass : Workbooks
    {
        readonly List<WorkbookClass> open = new List<WorkbookClass>();

        public Workbook Add(object Template)
        {
            var book = new WorkbookClass(this, null);
            book.Sheets.Add(new WorksheetClass("Sheet1"));
            open.Add(book);
            return book;
        }

        /// <summary>
        /// Every argument but Filename is ignored here, and only cell values are read back, whereas
        /// Excel honours ReadOnly, Password and the rest and keeps formulas and formats.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            string path = Path.GetFullPath(Filename);
            var book = new WorkbookClass(this, path);
            foreach (string name in MiniExcel.GetSheetNames(path))
            {
                var sheet = new WorksheetClass(name);
                int row = 0;
                foreach (var cells in MiniExcel.Query(path, false, name).Cast<IDictionary<string, object>>())
                {
                    row++;
                    foreach (var cell in cells)
                    {
                        if (cell.Value != null)
                            sheet.SetCell(row, ColumnNumber(cell.Key), cell.Value);
                    }
                }
                book.Sheets.Add(sheet);
            }
            open.Add(book);
            return book;
        }

        public void Close()
        {
            open.Clear();
        }

        internal void Remove(WorkbookClass book)
        {
            open.Remove(book);
        }

        static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char c in letters)
                n = n * 26 + (c - 'A' + 1);
            return n;
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class WorkbookClass : Workbook
    {
        readonly WorkbooksClass owner;
        string path;
        internal readonly List<WorksheetClass> Sheets = new List<WorksheetClass>();

        internal WorkbookClass(WorkbooksClass owner, string path)
        {
            this.owner = owner;
            this.path = path;
        }

        public Sheets Worksheets => new SheetsClass(Sheets);
        /// <summary>
        /// Changed only by Save or by callers; editing cells leaves it as is, unlike Excel, which
        /// sets Saved to false after a change.
        /// </summary>
        public bool Saved { get; set; }

        public void SaveCopyAs(object Filename)
        {
            Write(Path.GetFullPath((string)Filename));
        }

        public void Save()
        {
            if (path == null)
                throw new InvalidOperationException("This workbook has no file yet: use SaveCopyAs.");
            Write(path);
            Saved = true;
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool save && save)
            {
                if (Filename is string name)
                    path = Path.GetFullPath(name);
                Save();
            }
            owner.Remove(this);
        }

        // Cells only: no filter, no frozen row.
        static readonly OpenXmlConfiguration Plain =
            new OpenXmlConfiguration { AutoFilter = false, FreezeRowCount = 0 };

        void Write(string file)
        {
            var sheets = new Dictionary<string, object>();
            foreach (var sheet in Sheets)
                sheets[sheet.Name] = sheet.Rows();
            using (var stream = File.Create(file))
                stream.SaveAs(sheets, printHeader: false, configuration: Plain);
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class SheetsClass : Sheets
    {
        readonly List<WorksheetClass> sheets;

        internal SheetsClass(List<WorksheetClass> sheets)
        {
            this.sheets = sheets;
        }

        public object this[object Index]
        {
            // Only numeric indexes work; a sheet name makes Convert.ToInt32 throw here, where
            // Excel also accepts a name.
            get { return sheets[Convert.ToInt32(Index) - 1]; }
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class WorksheetClass : Worksheet
    {
        readonly Dictionary<(int Row, int Col), object> cells = new Dictionary<(int Row, int Col), object>();

        internal WorksheetClass(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public Range Cells => new RangeClass(this, 1048576, 16384, false);
        /// <summary>
        /// Always spans from A1 to the last used cell, whereas Excel's UsedRange begins at the
        /// first used cell, so Rows.Count differs when leading rows are empty.
        /// </summary>
        public Range UsedRange => new RangeClass(this, LastRow, LastCol, false);

        internal int LastRow => cells.Count == 0 ? 1 : cells.Keys.Max(k => k.Row);
        internal int LastCol => cells.Count == 0 ? 1 : cells.Keys.Max(k => k.Col);

        internal void SetCell(int row, int col, object value)
        {
            if (row < 1 || col < 1)
                throw new ArgumentOutOfRangeException(nameof(row), "Rows and columns start at 1.");
            // As in Excel, a leading apostrophe only marks the value as text and is not kept.
            if (value is string text && text.StartsWith("'"))
                value = text.Substring(1);
            if (value == null)
                cells.Remove((row, col));
            else
                cells[(row, col)] = value;
        }

        // Rows 1..LastRow, each with columns A..the last used one, empty cells as null.
        internal List<Dictionary<string, object>> Rows()
        {
            var rows = new List<Dictionary<string, object>>();
            if (cells.Count == 0)
                return rows;
            int lastRow = LastRow, lastCol = LastCol;
            for (int r = 1; r <= lastRow; r++)
            {
                var row = new Dictionary<string, object>();
                for (int c = 1; c <= lastCol; c++)
                {
                    cells.TryGetValue((r, c), out object value);
                    row[ColumnName(c)] = value;
                }
                rows.Add(row);
            }
            return rows;
        }

        static string ColumnName(int col)
        {
            string name = "";
            for (; col > 0; col = (col - 1) / 26)
                name = (char)('A' + (col - 1) % 26) + name;
            return name;
        }
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class RangeClass : Range
    {
        readonly WorksheetClass sheet;
        readonly int rows, cols;
        readonly bool byRows;

        internal RangeClass(WorksheetClass sheet, int rows, int cols, bool byRows)
        {
            this.sheet = sheet;
            this.rows = rows;
            this.cols = cols;
            this.byRows = byRows;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            set { sheet.SetCell(Convert.ToInt32(RowIndex), Convert.ToInt32(ColumnIndex), value); }
        }

        public Range Rows => new RangeClass(sheet, rows, cols, true);
        public int Count => byRows ? rows : checked(rows * cols);
    }
}
