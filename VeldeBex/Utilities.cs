using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;

namespace VeldeBex
{
    /// <summary>
    /// Display settings that the business layer puts in a column's ExtendedProperties (keyed by
    /// the member name) for the grids.
    /// </summary>
    public enum ExtendedColumnProperties
    {
        Caption,
        Visible,
        WidthInPercentage,
        Format,
        ReadOnly,
        ForceBoolean,
        Sum,
        ShowAsFixed,
        MaxLength,
        TextAlign,
        DynamicDataTypeSource
    }

    /// <summary>
    /// Display settings that the business layer puts in a table's ExtendedProperties (keyed by
    /// the member name) for the grids.
    /// </summary>
    public enum ExtendedTableProperties
    {
        ReadOnly,
        FilterStyle,
        CurrentRowPointer,
        GridLines,
        ListMode,
        RowHeight,
        EditOnRequestOff,
        ColumnSizing,
        AllowSorting,
        GroupBy,
        DoNotAutoSizeColumns
    }

    /// <summary>
    /// Helpers shared by the business and data access layers.
    /// </summary>
    public static class Utilities
    {
        #region Extended properties
        public static void AddColumnProperty(DataColumn column, ExtendedColumnProperties property, object value)
        {
            if (column == null)
                return;
            column.ExtendedProperties[property.ToString()] = value;
        }

        /// <summary>
        /// Sets the property on the named column of the table (nothing when it has no such
        /// column).
        /// </summary>
        public static void AddColumnProperty(DataTable table, string columnName, ExtendedColumnProperties property, object value)
        {
            if (table == null || !table.Columns.Contains(columnName))
                return;
            AddColumnProperty(table.Columns[columnName], property, value);
        }

        /// <summary>
        /// Sets a table-level property (such as GroupBy) on the named column of the table.
        /// </summary>
        public static void AddColumnProperty(DataTable table, string columnName, ExtendedTableProperties property, object value)
        {
            if (table == null || !table.Columns.Contains(columnName))
                return;
            table.Columns[columnName].ExtendedProperties[property.ToString()] = value;
        }

        /// <summary>
        /// Sets a table-level setting on the column, keyed by its name (ReadOnly keys the same as
        /// the column setting of that name).
        /// </summary>
        public static void AddColumnProperty(DataColumn column, ExtendedTableProperties property, object value)
        {
            if (column == null)
                return;
            column.ExtendedProperties[property.ToString()] = value;
        }

        public static void AddTableProperty(DataTable table, ExtendedTableProperties property, object value)
        {
            if (table == null)
                return;
            table.ExtendedProperties[property.ToString()] = value;
        }
        #endregion

        #region Data tables
        /// <summary>
        /// Copies the rows of <paramref name="source"/> into the typed table, column by column
        /// name (columns missing on either side are skipped). With <paramref name="clear"/> the
        /// typed table is emptied first. The copied rows are left unchanged (accepted).
        /// </summary>
        public static void BuildTypedDataTable(DataTable typedTable, DataTable source, bool clear)
        {
            if (typedTable == null || source == null)
                return;
            if (clear)
                typedTable.Clear();
            bool enforce = typedTable.DataSet != null && typedTable.DataSet.EnforceConstraints;
            if (enforce)
                typedTable.DataSet.EnforceConstraints = false;
            typedTable.BeginLoadData();
            try
            {
                foreach (DataRow sourceRow in source.Rows)
                {
                    if (sourceRow.RowState == DataRowState.Deleted)
                        continue;
                    DataRow row = typedTable.NewRow();
                    foreach (DataColumn column in source.Columns)
                    {
                        int index = typedTable.Columns.IndexOf(column.ColumnName);
                        if (index < 0 || typedTable.Columns[index].Expression.Length > 0)
                            continue;
                        row[index] = sourceRow[column] ?? DBNull.Value;
                    }
                    typedTable.Rows.Add(row);
                }
            }
            finally
            {
                typedTable.EndLoadData();
                if (enforce)
                    typedTable.DataSet.EnforceConstraints = true;
            }
            typedTable.AcceptChanges();
        }

        public static void BuildTypedDataTable(DataTable typedTable, DataTable source)
        {
            BuildTypedDataTable(typedTable, source, true);
        }

        public static void SetPrimaryKey(DataTable table, params string[] columnNames)
        {
            if (table == null || columnNames == null)
                return;
            DataColumn[] key = new DataColumn[columnNames.Length];
            for (int i = 0; i < columnNames.Length; i++)
                key[i] = table.Columns[columnNames[i]];
            table.PrimaryKey = key;
        }

        /// <summary>
        /// Puts an empty row first in the first table of the data set (for an empty choice in a
        /// list) and returns the data set.
        /// </summary>
        public static DataSet InsertBlankRow(DataSet dataSet)
        {
            if (dataSet == null || dataSet.Tables.Count == 0)
                return dataSet;
            DataTable table = dataSet.Tables[0];
            DataRow row = table.NewRow();
            table.Rows.InsertAt(row, 0);
            table.AcceptChanges();
            return dataSet;
        }
        #endregion

        #region SQL text
        /// <summary>
        /// A T-SQL literal of the date ('yyyyMMdd'), or of the date and time
        /// ('yyyy-MM-ddTHH:mm:ss.fff') when <paramref name="includeTime"/> is true.
        /// </summary>
        public static string CreateSQLDateString(DateTime date, bool includeTime)
        {
            if (includeTime)
                return "'" + date.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            return "'" + date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
        }

        public static string CreateSQLDateString(DateTime date)
        {
            return CreateSQLDateString(date, false);
        }

        /// <summary>
        /// A T-SQL condition comparing a date column with a date: on the date part only
        /// (CONVERT(date, column)), or on date and time when <paramref name="includeTime"/> is true.
        /// </summary>
        public static string CreateSQLDateFilter(string columnName, string comparison, DateTime date, bool includeTime)
        {
            if (includeTime)
                return " " + columnName + " " + comparison + " " + CreateSQLDateString(date, true);
            return " CONVERT(date, " + columnName + ") " + comparison + " " + CreateSQLDateString(date, false);
        }

        public static string CreateSQLDateFilter(string columnName, string comparison, DateTime date)
        {
            return CreateSQLDateFilter(columnName, comparison, date, false);
        }

        /// <summary>
        /// Doubles single quotes, for a value placed inside a T-SQL string literal.
        /// </summary>
        public static string ReplaceSingleQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region Numbers and text
        /// <summary>
        /// An amount rounded to two decimals (half away from zero).
        /// </summary>
        public static decimal Round(decimal value)
        {
            return Round(value, 2);
        }

        public static decimal Round(decimal value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        public static decimal? Round(decimal? value, int decimals)
        {
            return value.HasValue ? Round(value.Value, decimals) : (decimal?)null;
        }

        public static double Round(double value, int decimals)
        {
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// "FirstName" becomes "First Name".
        /// </summary>
        public static string SpacedPascal(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return Regex.Replace(value, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }

        /// <summary>
        /// The messages of the results, one a line.
        /// </summary>
        public static string FormatValidationResults(ValidationResults results, bool includeKeys)
        {
            StringBuilder text = new StringBuilder();
            if (results == null)
                return string.Empty;
            foreach (ValidationResult result in results)
            {
                if (text.Length > 0)
                    text.AppendLine();
                if (includeKeys && !string.IsNullOrEmpty(result.Key))
                    text.Append(result.Key).Append(": ");
                text.Append(result.Message);
            }
            return text.ToString();
        }

        public static string FormatValidationResults(ValidationResults results)
        {
            return FormatValidationResults(results, false);
        }
        #endregion

        #region Files
        /// <summary>
        /// Deletes the file if it exists; with <paramref name="ignoreErrors"/> a failure is logged
        /// instead of thrown.
        /// </summary>
        public static void DeleteFile(string path, bool ignoreErrors)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                if (!ignoreErrors)
                    throw;
                Logger.LogError(ex);
            }
        }

        public static void DeleteFiles(IEnumerable<string> paths, bool ignoreErrors)
        {
            foreach (string path in paths)
                DeleteFile(path, ignoreErrors);
        }

        /// <summary>
        /// Copies a file, creating the target folder when <paramref name="createFolder"/> is true.
        /// </summary>
        public static void CopyFile(string source, string destination, bool overwrite, bool createFolder)
        {
            string folder = Path.GetDirectoryName(destination);
            if (createFolder && !string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            File.Copy(source, destination, overwrite);
        }

        public static byte[] ReadAsBinary(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// True when the program runs from its own folder on this machine (not from a network
        /// share).
        /// </summary>
        public static bool IsRunningInSharedMode(string applicationPath)
        {
            if (string.IsNullOrEmpty(applicationPath))
                return false;
            if (applicationPath.StartsWith(@"\\", StringComparison.Ordinal))
                return false;
            return Directory.Exists(applicationPath);
        }
        #endregion

        #region Zip files
        /// <summary>
        /// Creates (or, with <paramref name="overwrite"/>, replaces) the zip file with the given
        /// files; with <paramref name="fileNamesOnly"/> the entries carry no folder path.
        /// </summary>
        public static void Zip(IEnumerable<string> files, string zipFile, bool overwrite, bool fileNamesOnly)
        {
            if (File.Exists(zipFile))
            {
                if (!overwrite)
                    throw new IOException(string.Format("The file '{0}' already exists.", zipFile));
                File.Delete(zipFile);
            }
            using (ZipArchive archive = ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                foreach (string file in files)
                    archive.CreateEntryFromFile(file, fileNamesOnly || Path.IsPathRooted(file) ? Path.GetFileName(file) : file.Replace('\\', '/'));
            }
        }

        public static void Zip(IEnumerable<string> files, string zipFile, bool overwrite)
        {
            Zip(files, zipFile, overwrite, true);
        }

        /// <summary>
        /// Zips the contents of a folder (replacing an existing zip file).
        /// </summary>
        public static void Zip(string folder, string zipFile)
        {
            if (File.Exists(zipFile))
                File.Delete(zipFile);
            ZipFile.CreateFromDirectory(folder, zipFile);
        }

        /// <summary>
        /// Adds a file to an existing zip file (creating it when missing); with
        /// <paramref name="overwrite"/> an entry of the same name is replaced.
        /// </summary>
        public static void AddFileToZip(string file, string zipFile, bool overwrite)
        {
            using (ZipArchive archive = ZipFile.Open(zipFile, File.Exists(zipFile) ? ZipArchiveMode.Update : ZipArchiveMode.Create))
            {
                string entryName = Path.GetFileName(file);
                ZipArchiveEntry existing = archive.Mode == ZipArchiveMode.Update ? archive.GetEntry(entryName) : null;
                if (existing != null)
                {
                    if (!overwrite)
                        return;
                    existing.Delete();
                }
                archive.CreateEntryFromFile(file, entryName);
            }
        }
        #endregion

        #region Amount in words
        private static readonly string[] Ones = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        private static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        /// <summary>
        /// The amount in words (Indian grouping: crore, lakh, thousand, hundred), e.g. "One
        /// Hundred Twenty Three and Fifty Paise". With <paramref name="isCurrency"/> the fraction
        /// (rounded as <paramref name="format"/>) is read as paise; otherwise it is dropped.
        /// </summary>
        public static string ChangeToWords(string amount, bool isCurrency, string currencySymbol, string format)
        {
            decimal value;
            if (!decimal.TryParse(amount, NumberStyles.Any, CultureInfo.CurrentCulture, out value)
                && !decimal.TryParse(amount, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                return string.Empty;
            string text = value.ToString(string.IsNullOrEmpty(format) ? "0.00" : format, CultureInfo.InvariantCulture);
            value = decimal.Parse(text, CultureInfo.InvariantCulture);
            bool negative = value < 0;
            value = Math.Abs(value);
            long whole = (long)Math.Truncate(value);
            int fraction = (int)Math.Round((value - whole) * 100, 0);

            StringBuilder words = new StringBuilder();
            if (negative)
                words.Append("Minus ");
            words.Append(NumberToWords(whole));
            if (isCurrency && fraction > 0)
                words.Append(" and ").Append(NumberToWords(fraction)).Append(" Paise");
            return words.ToString();
        }

        private static string NumberToWords(long number)
        {
            if (number < 20)
                return Ones[number];
            if (number < 100)
                return Tens[number / 10] + (number % 10 > 0 ? " " + Ones[number % 10] : "");
            if (number < 1000)
                return Ones[number / 100] + " Hundred" + (number % 100 > 0 ? " " + NumberToWords(number % 100) : "");
            if (number < 100000)
                return NumberToWords(number / 1000) + " Thousand" + (number % 1000 > 0 ? " " + NumberToWords(number % 1000) : "");
            if (number < 10000000)
                return NumberToWords(number / 100000) + " Lakh" + (number % 100000 > 0 ? " " + NumberToWords(number % 100000) : "");
            return NumberToWords(number / 10000000) + " Crore" + (number % 10000000 > 0 ? " " + NumberToWords(number % 10000000) : "");
        }
        #endregion

        #region Encrypted data
        /// <summary>
        /// Decrypts a password-type application setting with the program's registered
        /// IEncryptionProvider (the one that stores user passwords).
        /// </summary>
        public static string Decrypt(string value)
        {
            VeldeBex.Security.IEncryptionProvider provider = Unity.Instance.IsRegistered<VeldeBex.Security.IEncryptionProvider>()
                ? Unity.Instance.Resolve<VeldeBex.Security.IEncryptionProvider>()
                : new VeldeBex.Security.EncryptionProvider();
            return provider.Decrypt(value);
        }

        /// <summary>
        /// Decryption and encryption of the product's protected data (licence data, shipped
        /// scripts) are not part of this build.
        /// </summary>
        public static string Decrypt(string value, string key)
        {
            throw new NotSupportedException("Decryption of protected data is not available in this build.");
        }

        public static string Encrypt(string value, string key)
        {
            throw new NotSupportedException("Encryption of protected data is not available in this build.");
        }

        public static string DecryptAES(string value, bool isFile)
        {
            throw new NotSupportedException("Decryption of protected data is not available in this build.");
        }
        #endregion
    }
}
