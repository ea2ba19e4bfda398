using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace RENRIRA.Web45.Code.Component
{
    /// <summary>
    /// One table as a CSV download: a header line of the column names, then a line a row, every field quoted.
    /// </summary>
    public sealed class CsvActionResult : FileResult
    {
        private readonly DataTable dataTable;

        public CsvActionResult(DataTable table) : base("text/csv")
        {
            dataTable = table;
        }

        protected override void WriteFile(HttpResponseBase response)
        {
            var streamWriter = new StreamWriter(response.OutputStream, System.Text.Encoding.UTF8);
            streamWriter.WriteLine(string.Join(",", dataTable.Columns.Cast<DataColumn>().Select(c => Quote(c.ColumnName))));
            foreach (DataRow dataRow in dataTable.Rows)
            {
                streamWriter.WriteLine(string.Join(",", dataRow.ItemArray.Select(v => Quote(v.ToString()))));
            }
            streamWriter.Flush();
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }
    }
}
