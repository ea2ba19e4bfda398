/*
 * Streams a ZIP archive of eight CSV files, one per DataTable handed to the constructor, as the
 * body of an MVC file response. WriteFile builds each CSV in one shared MemoryStream through a
 * single StreamWriter. WriteHeader emits a byte-order mark and the quoted column names, WriteRows
 * emits one quoted line per row, and the bytes are copied into a ZIP entry before the stream is
 * emptied for the next table. Both helpers choose their table from the same index, 1 to 8, so
 * WriteFile must pass matching numbers and the entry name that belongs to that table.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Ionic.Zip;
using Ionic.Zlib;

namespace RENRIRA.Web45.Code.Component
{
    /// <summary>
    /// Keeps the tables only by reference and reads nothing from them until the framework calls
    /// WriteFile while executing the result. Changes made to the tables in between therefore show
    /// up in the archive.
    /// </summary>
    public sealed class CsvBackupActionResult : FileResult
    {
        /// <summary>
        /// Each of the eight tables must be non-null when WriteFile runs, because WriteHeader reads
        /// its Columns without a check and a null table would throw partway through the response.
        /// </summary>
        private readonly DataTable companyTable;
        private readonly DataTable departmentTable;
        private readonly DataTable roleTable;
        private readonly DataTable employeeTable;
        private readonly DataTable timeListTable;
        private readonly DataTable logTable;
        private readonly DataTable mailTable;
        private readonly DataTable sysAdminTable;

        /// <summary>
        /// Passes "application/zip" to FileResult as the content type. The parameter order differs
        /// from the order in which entries are written; WriteFile fixes that order through the
        /// index numbers.
        /// </summary>
        public CsvBackupActionResult(DataTable dataTableCompany, DataTable dataTableDepartment, DataTable dataTableRole, DataTable dataTableEmployee, DataTable dataTableTimeList, DataTable dataTableLog, DataTable dataTableMail, DataTable dataTableSysAdmin) : base("application/zip")
        {
            companyTable = dataTableCompany;
            departmentTable = dataTableDepartment;
            roleTable = dataTableRole;
            employeeTable = dataTableEmployee;
            timeListTable = dataTableTimeList;
            logTable = dataTableLog;
            mailTable = dataTableMail;
            sysAdminTable = dataTableSysAdmin;
        }

        /// <summary>
        /// FileResult calls this when the result executes. The archive is fully built in memory
        /// before any of its bytes are written to the client.
        /// </summary>
        protected override void WriteFile(HttpResponseBase response)
        {
            // The output stream is taken before Clear, and Clear discards anything already
            // buffered, so earlier output does not precede the archive bytes.
            Stream outputStream = response.OutputStream;
            response.Clear();
            // With buffering off, the finished archive goes to the client as it is written instead
            // of being held until the request ends.
            response.BufferOutput = false;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (var zip = new ZipFile())
                {
                    // Entries are stored without compression, so the ZIP only groups the CSV files
                    // and its size is about the sum of theirs plus entry headers.
                    zip.CompressionLevel = CompressionLevel.None;
                    // UTF8Encoding(false) keeps the writer from adding its own preamble, so the
                    // only byte-order mark in each entry is the one WriteHeader writes.
                    using (var streamWriter = new StreamWriter(memoryStream, new System.Text.UTF8Encoding(false)))
                    {
                        // Index 1 selects the employee table, stored as Emp.csv. The following
                        // WriteLine ends the header line, because WriteHeader stops right after
                        // the last column name.
                        WriteHeader(streamWriter, 1);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 1);
                        // Flush pushes the writer's buffered characters into memoryStream. Without
                        // it, ToArray would miss the tail of the table.
                        streamWriter.Flush();
                        // ToArray returns a separate copy of the bytes, so the entry keeps its
                        // data after the stream is emptied below.
                        zip.AddEntry("Emp.csv", memoryStream.ToArray());
                        // Rewinding and truncating to zero makes the next table start at byte 0.
                        // The writer's buffer is already empty after Flush, so nothing from this
                        // table carries into the next entry.
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                        //让MemoryStream准备写入下一个文件流数据
                        WriteHeader(streamWriter, 2);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 2);
                        streamWriter.Flush();
                        // Index 2 writes the department table, so this entry is Dept.csv.
                        zip.AddEntry("Dept.csv", memoryStream.ToArray());
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                        // Index 3 is the company table, stored as Cust.csv. The same write, flush,
                        // copy and empty cycle repeats for each remaining index.
                        WriteHeader(streamWriter, 3);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 3);
                        streamWriter.Flush();
                        zip.AddEntry("Cust.csv", memoryStream.ToArray());
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                        // Index 4 is the log table, stored as Log.csv.
                        WriteHeader(streamWriter, 4);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 4);
                        streamWriter.Flush();
                        zip.AddEntry("Log.csv", memoryStream.ToArray());
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                        // Index 5 is the time list table, stored as Actg.csv.
                        WriteHeader(streamWriter, 5);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 5);
                        streamWriter.Flush();
                        zip.AddEntry("Actg.csv", memoryStream.ToArray());
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                        // Index 6 is the mail table, stored as Email.csv.
                        WriteHeader(streamWriter, 6);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 6);
                        streamWriter.Flush();
                        zip.AddEntry("Email.csv", memoryStream.ToArray());
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                        // Index 7 is the role table, stored as Role.csv.
                        WriteHeader(streamWriter, 7);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 7);
                        streamWriter.Flush();
                        zip.AddEntry("Role.csv", memoryStream.ToArray());
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                        // Index 8 is sysAdminTable, stored as Sysadmin.csv.
                        WriteHeader(streamWriter, 8);
                        streamWriter.WriteLine();
                        WriteRows(streamWriter, 8);
                        streamWriter.Flush();
                        zip.AddEntry("Sysadmin.csv", memoryStream.ToArray());
                        memoryStream.Position = 0L;
                        memoryStream.SetLength(0L);
                    }
                    // The entries exist only inside the ZipFile until Save serializes them, so the
                    // whole archive is written into a second MemoryStream once all eight have been
                    // added.
                    var zipStream = new MemoryStream();
                    zip.Save(zipStream);
                    zipStream.Position = 0L;
                    // GetBuffer returns the stream's internal array, which can be longer than the
                    // data, so the count is limited to Length. The int cast holds because a
                    // MemoryStream cannot grow past int.MaxValue bytes.
                    outputStream.Write(zipStream.GetBuffer(), 0, (int)zipStream.Length);
                }
            }
            // Flush sends whatever is left in the response once the archive has been written.
            response.Flush();
        }

        /// <summary>
        /// Writes one header line without its line break: a byte-order mark, then every column name
        /// of the selected table, quoted and comma-separated. For columns Id, Name and Mail it
        /// writes "Id","Name","Mail". An index outside 1 to 8 writes only the mark.
        /// </summary>
        private void WriteHeader(StreamWriter w, int iIndex)
        {
            // columnIndex counts columns so that the last one goes through WriteLastField, which
            // adds no trailing comma.
            int columnIndex = 0;
            // Every file starts with the UTF-8 byte-order mark, as the writer is reused for all of them.
            w.Write('\uFEFF');
            // This index-to-table mapping must match the one in WriteRows and the entry names in
            // WriteFile.
            switch (iIndex)
            {
                case 1:
                    {
                        foreach (DataColumn dataColumn in employeeTable.Columns)
                        {
                            // Count - 1 marks the final column. A one-column table writes only
                            // WriteLastField with no separator, and a table with no columns writes
                            // nothing after the mark.
                            if (columnIndex == employeeTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
                case 2:
                    {
                        foreach (DataColumn dataColumn in departmentTable.Columns)
                        {
                            if (columnIndex == departmentTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
                case 3:
                    {
                        foreach (DataColumn dataColumn in companyTable.Columns)
                        {
                            if (columnIndex == companyTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
                case 4:
                    {
                        foreach (DataColumn dataColumn in logTable.Columns)
                        {
                            if (columnIndex == logTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
                case 5:
                    {
                        foreach (DataColumn dataColumn in timeListTable.Columns)
                        {
                            if (columnIndex == timeListTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
                case 6:
                    {
                        foreach (DataColumn dataColumn in mailTable.Columns)
                        {
                            if (columnIndex == mailTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
                case 7:
                    {
                        foreach (DataColumn dataColumn in roleTable.Columns)
                        {
                            if (columnIndex == roleTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
                case 8:
                    {
                        foreach (DataColumn dataColumn in sysAdminTable.Columns)
                        {
                            if (columnIndex == sysAdminTable.Columns.Count - 1)
                            {
                                WriteLastField(w, dataColumn.ColumnName);
                            }
                            else
                            {
                                WriteField(w, dataColumn.ColumnName);
                            }
                            columnIndex++;
                        }
                        break;
                    }
            }
        }
        
        /// <summary>
        /// Writes one line per row of the selected table, each ended by WriteLine. A table with no
        /// rows adds nothing after the header line, and a table with rows ends with a line break.
        /// </summary>
        private void WriteRows(StreamWriter w, int iIndex)
        {
            // columnIndex is reset at the start of every row so that the last-column test works
            // row by row.
            int columnIndex = 0;
            switch (iIndex)
            {
                case 1:
                    {
                        foreach (DataRow dataRow in employeeTable.Rows)
                        {
                            columnIndex = 0;
                            // Cells are read through the row indexer by column name in the table's
                            // column order, so the values line up with the header written by
                            // WriteHeader.
                            foreach (DataColumn dataColumn in employeeTable.Columns)
                            {
                                if (columnIndex == employeeTable.Columns.Count - 1)
                                {
                                    // Each cell goes through ToString, so DBNull becomes an empty
                                    // quoted field, while numbers and dates follow the current
                                    // culture's formatting.
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
                case 2:
                    {
                        foreach (DataRow dataRow in departmentTable.Rows)
                        {
                            columnIndex = 0;
                            foreach (DataColumn dataColumn in departmentTable.Columns)
                            {
                                if (columnIndex == departmentTable.Columns.Count - 1)
                                {
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
                case 3:
                    {
                        foreach (DataRow dataRow in companyTable.Rows)
                        {
                            columnIndex = 0;
                            foreach (DataColumn dataColumn in companyTable.Columns)
                            {
                                if (columnIndex == companyTable.Columns.Count - 1)
                                {
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
                case 4:
                    {
                        foreach (DataRow dataRow in logTable.Rows)
                        {
                            columnIndex = 0;
                            foreach (DataColumn dataColumn in logTable.Columns)
                            {
                                if (columnIndex == logTable.Columns.Count - 1)
                                {
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
                case 5:
                    {
                        foreach (DataRow dataRow in timeListTable.Rows)
                        {
                            columnIndex = 0;
                            foreach (DataColumn dataColumn in timeListTable.Columns)
                            {
                                if (columnIndex == timeListTable.Columns.Count - 1)
                                {
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
                case 6:
                    {
                        foreach (DataRow dataRow in mailTable.Rows)
                        {
                            columnIndex = 0;
                            foreach (DataColumn dataColumn in mailTable.Columns)
                            {
                                if (columnIndex == mailTable.Columns.Count - 1)
                                {
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
                case 7:
                    {
                        foreach (DataRow dataRow in roleTable.Rows)
                        {
                            columnIndex = 0;
                            foreach (DataColumn dataColumn in roleTable.Columns)
                            {
                                if (columnIndex == roleTable.Columns.Count - 1)
                                {
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
                case 8:
                    {
                        foreach (DataRow dataRow in sysAdminTable.Rows)
                        {
                            columnIndex = 0;
                            foreach (DataColumn dataColumn in sysAdminTable.Columns)
                            {
                                if (columnIndex == sysAdminTable.Columns.Count - 1)
                                {
                                    WriteLastField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                else
                                {
                                    WriteField(w, dataRow[dataColumn.ColumnName].ToString());
                                }
                                columnIndex++;
                            }
                            w.WriteLine();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Quotes the value and doubles each embedded quote, with no separator after it. For
        /// example, He said "hi" becomes "He said ""hi""". Commas and line breaks inside the value
        /// stay within the quotes.
        /// </summary>
        private static void WriteLastField(StreamWriter w, string s)
        {
            w.Write("\"");
            w.Write(s.Replace("\"", "\"\""));
            w.Write("\"");
        }

        /// <summary>
        /// Uses the same quoting as WriteLastField but ends with a comma, so every field before the
        /// last is followed by a separator. The value a,b becomes "a,b", and the comma inside the
        /// quotes belongs to the value.
        /// </summary>
        private static void WriteField(StreamWriter w, string s)
        {
            w.Write("\"");
            w.Write(s.Replace("\"", "\"\""));
            w.Write("\",");
        }
    }
}
