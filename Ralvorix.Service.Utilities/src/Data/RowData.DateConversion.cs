/*
 * Turns rows from a data reader into RowData objects, then groups RowData sequences into lists
 * whose serialized JSON stays under a byte budget. ReadRowData streams rows lazily, dropping
 * ignored columns, trimming string values and, when asked, passing datetime columns through a date
 * converter. RowDatasByByteCount consumes any RowData sequence, such as that output, and yields
 * batches sized by UTF-8 JSON length. Both are iterators, so no work happens until the caller
 * enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.JSON;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Data
{
    public partial class RowData
    {
        public static IEnumerable<RowData> ReadRowData(
            IDataReader dataReader,
            IReadOnlyCollection<string> ignoreColumns = null,
            bool forceConvertDate = false,
            IDateConverter dateConverter = null,
            int current_timezone_offset = 0)
        {
            var fieldCount = dataReader.FieldCount;
            HashSet<int> ignoreIndex = null;
            while (dataReader.Read())
            {
                // The ignored-column indexes are resolved once, on the first row. If the reader
                // has no rows, this never runs. A null or empty ignoreColumns leaves the set
                // empty.
                if (ignoreIndex == null)
                {
                    ignoreIndex = new HashSet<int>();
                    if (!ignoreColumns.IsNullOrEmpty())
                        for (var i = 0; i < fieldCount; i++)
                            if (ignoreColumns.Contains(dataReader.GetName(i)))
                                ignoreIndex.Add(i);
                }

                // Capacity is the number of kept columns.
                var dataRow = new Dictionary<string, object>(fieldCount - ignoreIndex.Count);
                for (var i = 0; i < fieldCount; i++)
                {
                    if (ignoreIndex.Contains(i))
                        continue;
                    var name = dataReader.GetName(i);
                    var value = dataReader.GetValue(i);
                    var type = dataReader.GetFieldType(i);
                    // Database nulls skip trimming and date conversion and are stored as GetValue
                    // returned them.
                    if (!dataReader.IsDBNull(i))
                    {
                        value = value is string text ? type.TrimDataTypes(text) : value;
                        // Conversion needs all of these: forceConvertDate is set, the field type's
                        // name is "datetime" in any case, and the value's text parses as a date in
                        // the current culture.
                        if (forceConvertDate &&
                            type != null &&
                            type.Name != null &&
                            type.Name.ToLowerInvariant().Equals("datetime") &&
                            DateTime.TryParse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None,
                                out var date))
                            value = dateConverter.ConvertForLec(date, current_timezone_offset, name);
                    }

                    // A blank column name becomes a 1-based placeholder, so column 0 is stored as
                    // "Col_1". Dictionary.Add throws if two kept columns share a name.
                    dataRow.Add(string.IsNullOrWhiteSpace(name) ? $"Col_{i + 1}" : name, value);
                }

                yield return new RowData(current_timezone_offset, dataRow);
            }
        }

        // AWS has limits on input size, so split data that we're about to send into reasonable chunks
        public static IEnumerable<List<RowData>> RowDatasByByteCount(
            IEnumerable<RowData> allRowDatas,
            int reservedByteSize = 0,
            long chunkByteSize = 3 * 1024 * 1024)
        {
            // The byte length of this fixed sample object is added for every row as per-row
            // overhead.
            const string testString = "{\"BaseKey\":\"Base_Value\"}";
            var baseSize = Encoding.UTF8.GetBytes(testString).Length;
            const string rowDataListOpen = "[";
            var rowDataListOpenSize = Encoding.UTF8.GetBytes(rowDataListOpen).Length;
            const string rowDataListClose = "]";
            var rowDataListCloseSize = Encoding.UTF8.GetBytes(rowDataListClose).Length;
            var currentSize = 0;
            var currentRowDatas = new List<RowData>();

            // Add size of list open characters to current size
            currentSize += rowDataListOpenSize;

            using (var rowDataEnumerator = allRowDatas.GetEnumerator())
            {
                RowData rowData;
                while (rowDataEnumerator.MoveNext())
                {
                    rowData = rowDataEnumerator.Current;
                    var rawJson = JsonConvert.SerializeObject(rowData.ToDictionary(), Formatting.None, SerializerSettings.Aws);
                    var rowDataSize = Encoding.UTF8.GetBytes(rawJson).Length;

                    // A row fits only if the total stays strictly below chunkByteSize. With the
                    // default of 3145728 bytes and an empty chunk, the starting size of 1 counts
                    // the opening bracket.
                    if (currentSize + rowDataSize + baseSize + rowDataListCloseSize + reservedByteSize <
                        chunkByteSize)
                    {
                        currentRowDatas.Add(rowData);
                        currentSize += rowDataSize + baseSize;
                    }
                    else
                    {
                        // If the very first row is too big, this yields an empty list. That row
                        // then starts the next chunk on its own, whatever its size.
                        yield return currentRowDatas;
                        currentRowDatas = new List<RowData> { rowData };
                        currentSize = rowDataListOpenSize + rowDataSize;
                    }
                }
            }

            // The last partial chunk is emitted here. An empty input yields no lists.
            if (!currentRowDatas.IsNullOrEmpty()) yield return currentRowDatas;
        }
    }
}
