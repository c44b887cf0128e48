/*
 * Reads records from a data reader into RowData objects and splits a sequence of rows into lists
 * whose estimated JSON size stays under a byte limit. LoadFromDr builds one name-to-value
 * dictionary per record. When asked, it converts datetime fields through ConvertForLec for the
 * given table and column. DividePerSizeChunks serializes each row to measure its UTF-8 size and
 * groups rows in input order. Both methods are lazy iterators, so their work runs only as the
 * caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.JSON;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Data
{
    public partial class RowData
    {
          public static IEnumerable<RowData> LoadFromDr(IDataReader dr, string table, bool timesAreUtc = false)
          {
            // Because this is an iterator, the reader is read during enumeration and must stay
            // open until the caller finishes.
            var fieldCount = dr.FieldCount;

            while (dr.Read())
            {
                Dictionary<string, object> row = new Dictionary<string, object>(fieldCount);

                for (int i = 0; i < fieldCount; ++i)
                {
                    var columnName = dr.GetName(i);

                    // For a null field GetValue returns DBNull.Value, which is stored as it is
                    // because the conversions below are skipped.
                    var value = dr.GetValue(i);

                    var type = dr.GetFieldType(i);

                    if (!dr.IsDBNull(i))
                    {
                        value = value is string text ? type.TrimDataTypes(text) : value;
                        // Only non-null values whose field type is named "datetime" and that parse
                        // as current-culture dates are converted. All other values stay as read.
                        if (timesAreUtc && type != null && type.Name!= null && type.Name.ToLowerInvariant().Equals("datetime") && DateTime.TryParse(value.ToString(), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out var date))
                        {
                            value = LicenserManagement.Manager.Accounting.TimeZones.ConvertForLec(date, table, columnName);
                        }
                    }

                    // A blank name gets a 1-based position key, so column 0 becomes
                    // Column_No_Name_In_Query_1; duplicate names make Add throw.
                    row.Add(string.IsNullOrWhiteSpace(columnName) ? $"Column_No_Name_In_Query_{i + 1}" : columnName, value);
                }

                yield return new RowData(table, row);
            }
        }

        /// <summary>
        /// Create chunk based on size array
        /// </summary>
        /// <param name="data">The rows to divide.</param>
        /// <param name="paddingPerRecord">Extra bytes reserved for each record.</param>
        /// <param name="maxBytesPerRequest">The size limit of a single chunk in bytes.</param>
        public static IEnumerable<List<RowData>> DividePerSizeChunks(IEnumerable<RowData> data, int paddingPerRecord, int maxBytesPerRequest)
        {
            // In UTF-8 these are 2, 1 and 2 bytes: the array brackets, the comma between records,
            // and the braces of each record.
            var emptyArraySizeBytes = System.Text.Encoding.UTF8.GetBytes("[]").Length;
            var separatorSize = System.Text.Encoding.UTF8.GetBytes(",").Length;
            var overheadSize = System.Text.Encoding.UTF8.GetBytes("{}").Length;

            int dataSizeInChunk = 0;

            var chunk = new List<RowData>();

            dataSizeInChunk += emptyArraySizeBytes;

            foreach (var rowData in data)
            {
                var dataAsString = JsonConvert.SerializeObject(rowData.ToDictionary(), Formatting.None, JSON.SerializerSettings.Aws);
                var dataSize = System.Text.Encoding.UTF8.GetBytes(dataAsString).Length;

                // The comparison is strict. With a limit of 100 and padding of 0, a 20-byte row on
                // a fresh chunk checks 2+20+1+2=25<100, so it is added and the running size
                // becomes 23.
                if (dataSizeInChunk + dataSize + separatorSize + overheadSize + paddingPerRecord < maxBytesPerRequest)
                {
                    chunk.Add(rowData);
                    dataSizeInChunk += dataSize + separatorSize;
                }
                else
                {
                    yield return chunk;
                    chunk = new List<RowData>() { rowData };
                    // The new chunk's size starts as the bracket bytes plus the row that did not
                    // fit in the previous chunk.
                    dataSizeInChunk = (emptyArraySizeBytes + dataSize);
                }
            }

            // Emits the last chunk if it holds any rows.
            if (!chunk.IsNullOrEmpty())
            {
                yield return chunk;
            }
        }
    }
}
