/*
 * Builds an Excel workbook through COM interop with one worksheet per session and saves it to the
 * given path. Export adds a sheet per session and hands each sheet to AddEvents, which fills
 * columns 1 to 6 with the session's events, and then to AddMeasurements, which fills columns 8
 * onward with its timed sensor readings. Both methods collect each column into a two-dimensional
 * array with one column and assign it to a Range in a single call. Export then saves, closes and
 * quits Excel and releases the sheets, the workbook and the application in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using MIVANOR.Datalog.Export.Exporters;
using Excel = Microsoft.Office.Interop.Excel;

namespace MIVANOR.Datalog.Export
{
    public class ExcelExporter
    {
        /// <summary>
        /// Missing.Value is passed for each optional COM argument that SaveAs and Close should
        /// leave at its default.
        /// </summary>
        private readonly Object _misValue = Missing.Value;
        private readonly RecordDatabase<IG1DatalogSession> _database;
        private readonly ExportConverterCache _cache = new ExportConverterCache();
        private readonly UnixTimeConverter _converter = new UnixTimeConverter();
        private readonly string _outputPath;
        private bool _disposed;

        public ExcelExporter(RecordDatabase<IG1DatalogSession> database, string outputPath)
        {
            _database = database;
            _outputPath = outputPath;
        }

        public void Export()
        {
            var excel = new Excel.Application();
            var workbook = excel.Workbooks.Add();
            // Adds one sheet per session on top of the sheets the new workbook starts with. The
            // loop below enumerates Sessions() again and expects the same sessions in the same
            // order.
            for (var i = 0; i < _database.Sessions().Count(); i++)
            {
                workbook.Worksheets.Add();
            }

            var workSheetIndex = 1;
            var worksheets = new List<Excel.Worksheet>();
            foreach (var session in _database.Sessions())
            {
                // Excel worksheet indexes start at 1 and follow the session count, so the third
                // session lands on sheet 3, named "Session-3". A sheet that fails the cast is
                // skipped but still advances the index.
                var sheet = workbook.Worksheets[workSheetIndex] as Excel.Worksheet;
                if (sheet != null)
                {
                    sheet.Name = $"Session-{workSheetIndex}";
                    AddEvents(sheet, session);
                    AddMeasurements(sheet, session);
                    worksheets.Add(sheet);
                }

                workSheetIndex++;
            }

            // Saves in the xlWorkbookNormal format with exclusive access and leaves every other
            // optional argument at its default.
            workbook.SaveAs(_outputPath,
                Excel.XlFileFormat.xlWorkbookNormal, _misValue, _misValue, _misValue, _misValue,
                Excel.XlSaveAsAccessMode.xlExclusive, _misValue, _misValue, _misValue, _misValue, _misValue);

            workbook.Close(true, _misValue, _misValue);
            excel.Quit();

            // Sheets are released only after the workbook is closed and Excel has quit, and before
            // the workbook and the application are released.
            foreach (var item in worksheets)
            {
                releaseObject(item);
            }

            releaseObject(workbook);
            releaseObject(excel);

        }

        public void AddEvents(Excel.Worksheet worksheet, IG1DatalogSession session)
        {
            worksheet.Cells[1, 1] = "Timestamp";
            worksheet.Cells[1, 2] = "Event Type";
            worksheet.Cells[1, 3] = "Event Detail 1";
            worksheet.Cells[1, 4] = "Event Detail 2";
            worksheet.Cells[1, 5] = "Event Detail 3";
            worksheet.Cells[1, 6] = "Event Detail 4";

            var events = session.AllEvents.ToArray();
            var count = events.Length;
            // Each array has shape [count, 1], so assigning it to a Range that is count rows tall
            // and one column wide fills the cells top-down. For example, 3 events fill rows 2 to
            // 4.
            var timestamps = new DateTime[count, 1];
            var eventTypes = new string[count, 1];
            var col1 = new string[count, 1];
            var col2 = new string[count, 1];
            var col3 = new string[count, 1];
            var col4 = new string[count, 1];
            var config = session.Config;
            var row = 0;
            foreach (var theEvent in events)
            {
                var export = _cache.GetExporter(theEvent.purpose);
                timestamps[row, 0] = export.TimeStamp(theEvent, config);
                eventTypes[row, 0] = export.EventType(theEvent, config);
                col1[row, 0] = export.EventDetail1(theEvent, config);
                col2[row, 0] = export.EventDetail2(theEvent, config);
                col3[row, 0] = export.EventDetail3(theEvent, config);
                col4[row, 0] = export.EventDetail4(theEvent, config);
                row++;
            }

            // The header row is already written at this point, so a session with no events still
            // gets its six column titles.
            if (count == 0)
            {
                return;
            }

            var firstColumn = 1;
            Excel.Range leftBound = worksheet.Cells[2, firstColumn];
            // Data starts in row 2 under the header, so n events end at row n+1. With no events
            // nothing is written below the header.
            Excel.Range rightBound = worksheet.Cells[count + 1, firstColumn];
            Excel.Range timestampRange = worksheet.Range[leftBound, rightBound];
            // The format is set before the values are assigned, so the DateTime values show as
            // dates and times.
            timestampRange.NumberFormat = "MM/DD/YYYY HH:MM:SS";
            timestampRange.Value = timestamps;

            firstColumn = 2;
            leftBound = worksheet.Cells[2, firstColumn];
            rightBound = worksheet.Cells[count + 1, firstColumn];
            worksheet.Range[leftBound,rightBound].Value = eventTypes;

            firstColumn = 3;
            leftBound = worksheet.Cells[2, firstColumn];
            rightBound = worksheet.Cells[count + 1, firstColumn];
            worksheet.Range[leftBound, rightBound].Value = col1;

            firstColumn = 4;
            leftBound = worksheet.Cells[2, firstColumn];
            rightBound = worksheet.Cells[count + 1, firstColumn];
            worksheet.Range[leftBound, rightBound].Value = col2;

            firstColumn = 5;
            leftBound = worksheet.Cells[2, firstColumn];
            rightBound = worksheet.Cells[count + 1, firstColumn];
            worksheet.Range[leftBound, rightBound].Value = col3;

            firstColumn = 6;
            leftBound = worksheet.Cells[2, firstColumn];
            rightBound = worksheet.Cells[count + 1, firstColumn];
            worksheet.Range[leftBound, rightBound].Value = col4;

        }

        public void AddMeasurements(Excel.Worksheet worksheet, IG1DatalogSession session)
        {
            var row = 1;
            // The measurement block starts at column 8, so column 7 stays empty between the events
            // and the measurements.
            var firstColumn = 8;
            worksheet.Cells[row, firstColumn] = "Timestamp";
            firstColumn++;

            foreach (var sensorInfo in session.Config.sensorInfo)
            {
                worksheet.Cells[row, firstColumn] = sensorInfo.sensor;
                firstColumn++;
            }

            // A periodic without a time has no place on the time axis and is left out.
            var periodics = session.AllPeriodics.Where(item => item.utcTime != null).ToList();
            var timestampCount = periodics.Count;
            var timestamps = new DateTime[timestampCount, 1];
            // Holds one double column per sensorInfo entry. The k-th value of a periodic goes to
            // column k and is scaled by sensor k's decimalPoint, so a raw 1234 with decimalPoint 2
            // becomes 12.34.
            var columns = session.Config.sensorInfo.Count();
            var values = new List<double[,]>();
            var sensorInfoArray = session.Config.sensorInfo.ToArray();
            for (var i = 0; i < columns; i++)
            {
                var column = new double[timestampCount, 1];
                values.Add(column);
            }

            row = 0;
            foreach (var periodic in periodics)
            {
                timestamps[row, 0] = _converter.ToDateTime(periodic.utcTime);
                var column = 0;
                foreach (var value in periodic.sensorValues)
                {
                    values[column][row, 0] = value * Math.Pow(10, -sensorInfoArray[column].decimalPoint);
                    column++;
                }

                row++;
            }

            firstColumn = 8;
            var leftBound = (Excel.Range)worksheet.Cells[2, firstColumn];
            var rightBound = (Excel.Range)worksheet.Cells[timestampCount + 1, firstColumn];
            var timestampRange = (Excel.Range)worksheet.Range[leftBound, rightBound];
            // With zero periodics the bounds run from row 2 up to row 1, so the number format is
            // set only when there are rows to format.
            if (timestampCount > 0)
            {
                timestampRange.NumberFormat = "MM/DD/YYYY HH:MM:SS";
            }

            // Rewrites row 1 from column 9 onward with each sensor's units followed by its type,
            // replacing the bare type names written above.
            var x = 9;
            foreach (var sensor in session.Config.sensorInfo)
            {
                worksheet.Cells[1, x] = $"{sensor.units} {sensor.sensor}";
                x++;
            }

            // Both header rows are already in place, so a session without timed periodics keeps
            // its column titles but gets no data.
            if (timestampCount == 0)
            {
                return;
            }

            timestampRange.Value = timestamps;
            // Moves the column from 8 to 9 so the sensor columns line up under their headers.
            firstColumn++;
            foreach (var col in values)
            {
                leftBound = (Excel.Range)worksheet.Cells[2, firstColumn];
                rightBound = (Excel.Range)worksheet.Cells[timestampCount + 1, firstColumn];
                var theRange = (Excel.Range)worksheet.Range[leftBound, rightBound];
                theRange.Value = col;
                firstColumn++;
            }
        }

        /// <summary>
        /// Drops the interop reference to the COM object. Any exception is swallowed, and a full
        /// garbage collection runs after each call whether or not the release succeeds.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
            }
            catch { }
            finally
            {
                GC.Collect();
            }
        }


        /// <summary>
        /// Only records that it has run, and any later call returns at once. Nothing in this method
        /// releases the Excel objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
