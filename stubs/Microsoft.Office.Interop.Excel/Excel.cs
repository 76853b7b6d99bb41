// Stand-in: replaces Microsoft.Office.Interop.Excel (COM automation of an installed Excel) with the members
// MIVANOR.Datalog.Export.ExcelExporter calls. The workbook is kept in an NPOI HSSF workbook and SaveAs writes a real
// binary .xls file (xlWorkbookNormal).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// Does nothing here; in Excel it shuts down the automation instance.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>A new workbook holds one sheet, "Sheet1", as Excel makes it.</summary>
        public Workbook Add()
        {
            var workbook = new Workbook();
            workbook.Worksheets.Add();
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Dictionary<string, ICellStyle> _styles = new Dictionary<string, ICellStyle>();

        public Workbook()
        {
            Book = new HSSFWorkbook();
            Worksheets = new Sheets(this);
        }

        internal HSSFWorkbook Book { get; private set; }

        public Sheets Worksheets { get; private set; }

        internal ICellStyle StyleFor(string format)
        {
            ICellStyle style;
            if (!_styles.TryGetValue(format, out style))
            {
                style = Book.CreateCellStyle();
                style.DataFormat = Book.CreateDataFormat().GetFormat(format);
                _styles.Add(format, style);
            }
            return style;
        }

        /// <summary>
        /// Every argument but Filename is ignored, so the file is always written as a binary .xls
        /// with no password, whatever FileFormat or AccessMode say.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            using (var file = new FileStream((string) Filename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Book.Write(file);
            }
        }

        /// <summary>
        /// Never saves; Excel saves the workbook when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            Book.Close();
        }
    }

    /// <summary>Sheets are numbered from 1; Add puts the new sheet in front, as Excel does.</summary>
    public class Sheets
    {
        private readonly Workbook _workbook;
        private int _created;

        internal Sheets(Workbook workbook)
        {
            _workbook = workbook;
        }

        public void Add()
        {
            var book = _workbook.Book;
            var name = "Sheet" + ++_created;
            book.CreateSheet(name);
            book.SetSheetOrder(name, 0);
            book.SetActiveSheet(0);
        }

        public object this[object Index]
        {
            // Only numeric indexes work here, because a sheet name fails in Convert.ToInt32; Excel
            // also accepts the sheet's name.
            get { return new Worksheet(_workbook, _workbook.Book.GetSheetAt(Convert.ToInt32(Index) - 1)); }
        }
    }

    public class Worksheet
    {
        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            Workbook = workbook;
            Sheet = sheet;
            // Cells is a one-cell range at A1, so setting Value or NumberFormat on Cells itself
            // touches only A1, where Excel's Cells spans the whole sheet.
            Cells = new Range(this, 1, 1, 1, 1);
            Range = new RangeAccessor(this);
        }

        internal Workbook Workbook { get; private set; }

        internal ISheet Sheet { get; private set; }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Workbook.Book.SetSheetName(Workbook.Book.GetSheetIndex(Sheet), value); }
        }

        /// <summary>Cells[row, column] is the cell at that place, counted from 1.</summary>
        public Range Cells { get; private set; }

        /// <summary>Range[first, last] spans the rectangle between two cells.</summary>
        public RangeAccessor Range { get; private set; }
    }

    public class RangeAccessor
    {
        private readonly Worksheet _sheet;

        internal RangeAccessor(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public Range this[object Cell1, object Cell2]
        {
            get
            {
                var a = (Range) Cell1;
                var b = (Range) Cell2;
                return new Range(_sheet, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column),
                    Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
            }
        }
    }

    public class Range
    {
        private readonly Worksheet _sheet;
        private object _value;
        private object _numberFormat;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
        internal int LastRow { get; private set; }
        internal int LastColumn { get; private set; }

        /// <summary>The cell at row/column counted from this range's first cell; setting it sets the cell's value.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                var row = Row + Convert.ToInt32(RowIndex) - 1;
                var column = Column + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(_sheet, row, column, row, column);
            }
            set { ((Range) this[RowIndex, ColumnIndex]).Value = (object) value; }
        }

        public object NumberFormat
        {
            get { return _numberFormat; }
            set
            {
                _numberFormat = value;
                var style = _sheet.Workbook.StyleFor((string) value);
                for (var r = Row; r <= LastRow; r++)
                    for (var c = Column; c <= LastColumn; c++)
                        GetCell(r, c).CellStyle = style;
            }
        }

        /// <summary>A two-dimensional array fills the range from its first cell; a single value goes to every cell.</summary>
        public object Value
        {
            // Returns only what was last set through this same Range object, so a fresh Range for
            // a filled cell gives null, where Excel reads the cell.
            get { return _value; }
            set
            {
                _value = value;
                var array = value as Array;
                if (array != null && array.Rank == 2)
                {
                    for (var i = 0; i < array.GetLength(0) && Row + i <= LastRow; i++)
                        for (var j = 0; j < array.GetLength(1) && Column + j <= LastColumn; j++)
                            SetCell(GetCell(Row + i, Column + j), array.GetValue(i, j));
                    return;
                }
                for (var r = Row; r <= LastRow; r++)
                    for (var c = Column; c <= LastColumn; c++)
                        SetCell(GetCell(r, c), value);
            }
        }

        private ICell GetCell(int row, int column)
        {
            var sheetRow = _sheet.Sheet.GetRow(row - 1) ?? _sheet.Sheet.CreateRow(row - 1);
            return sheetRow.GetCell(column - 1) ?? sheetRow.CreateCell(column - 1);
        }

        private static void SetCell(ICell cell, object value)
        {
            if (value == null)
                cell.SetBlank();
            else if (value is string)
                cell.SetCellValue((string) value);
            else if (value is DateTime)
                cell.SetCellValue((DateTime) value);
            else if (value is bool)
                cell.SetCellValue((bool) value);
            else
                cell.SetCellValue(Convert.ToDouble(value));
        }
    }
}
