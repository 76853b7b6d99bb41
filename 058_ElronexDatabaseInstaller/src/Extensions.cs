using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace Elronex.Database.Installer
{
    /// <summary>
    /// Provides extensions that performs commonly used functions to take strings in the database.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Converts the table into a comma/semicolon separated values.
        /// </summary>
        /// <param name="dataTable">Table to convert.</param>
        /// <param name="includeHeaders">Whether to include headers in the CSV.</param>
        /// <returns>CSV.</returns>
        public static string ToCsv(this DataTable dataTable, bool includeHeaders = true)
        {
            var result = new StringBuilder();

            if (includeHeaders)
            {
                // The header line is written before the culture switch, but it contains only
                // column names, so the switch does not change it.
                var columnNames = dataTable.Columns.Cast<DataColumn>().Select(column => column.ColumnName);
                result.AppendLine(string.Join(";", columnNames));
            }

            // This has to be done to avoid having commas in decimal values like , 1,39 instead of 1.39
            var previousCulture = Thread.CurrentThread.CurrentCulture;
            var previousUICulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            foreach (DataRow row in dataTable.Rows)
            {
                var first = true;
                for (var i = 0; i < row.ItemArray.Count(); i++)
                {
                    if (first)
                        first = false;
                    else
                    {
                        result.Append(';');
                    }

                    // Binary columns are written as Base64 so the bytes stay on a single text
                    // line. A null binary value is written as an empty field.
                    if (dataTable.Columns[i].DataType == typeof(byte[]))
                    {
                        if (row[i] != DBNull.Value)
                            result.Append(Convert.ToBase64String((byte[])row[i]));
                    }
                    else
                    {
                        // Other values are written as their ToString() text, with no quoting. A
                        // semicolon or line break inside a value will therefore break the row
                        // apart, and DBNull is written as an empty field.
                        result.Append(row[i]);
                    }
                }
                // AppendLine uses Environment.NewLine, so every row ends with CRLF on Windows.
                result.AppendLine();
            }

            Thread.CurrentThread.CurrentCulture = previousCulture;
            Thread.CurrentThread.CurrentUICulture = previousUICulture;

            return result.ToString();
        }

        /// <summary>
        /// Wraps the given input string in quotes if it contains the search string.
        /// </summary>
        /// <param name="inString">String to examine.</param>
        /// <param name="inSearchString">String to search for.</param>
        /// <returns>Wrapped string if it was contained, the original input string otherwise.</returns>
        public static string WrapInQuotesIfContains(this string inString, string inSearchString)
        {
            // If the input string contains the search string, return it in quotes, otherwise,
            // return the original input string.
            if (inString.Contains(inSearchString))
            {
                // Quote characters already inside the string are not doubled, and a null inString
                // throws on the Contains call above.
                return "\"" + inString + "\"";
            }

            return inString;
        }
    }
}
