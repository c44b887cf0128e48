/*
 * Groups rows into batches whose serialized JSON stays under a byte limit, and builds rows from an
 * IDataReader. Both methods are lazy iterators, so the reader is read, and batches are sized, only
 * as the caller enumerates.
 */
using GemBox.Spreadsheet;
using Ralvorix.Contracts.Windows.Services;
using Ralvorix.Service.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.JSON;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Ralvorix.Service.Utilities.Data;

public partial class RowData
{
    /// <summary>
    /// Estimates each batch's size by serializing each row's dictionary with the Aws settings and
    /// adding fixed per-entry and bracket overheads to a running UTF-8 byte total.
    /// </summary>
    public static IEnumerable<List<RowData>> SplitRowDataByMaxSizeOfJson(IEnumerable<RowData> rows, int totalByteForCommas, long maxSizeInBytes)
    {
        var keyValueCountOfString = Encoding.UTF8.GetBytes("k-v").Length;
        //byte-per record
        var bytePerRecord = Encoding.UTF8.GetBytes("RId-").Length;
        //extra bytes for the brackets = []
        var extraBytesForBrackets = Encoding.UTF8.GetBytes("[]").Length;

        var totalBytes = 0;
        var l = new List<RowData>();

        totalBytes += bytePerRecord;

        foreach (var r in rows)
        {
            var jsonStr = JsonConvert.SerializeObject(r.ToDictionary(), Formatting.None, SerializerSettings.Aws);

            var currentLength = Encoding.UTF8.GetBytes(jsonStr).Length;
            // The comparison is strictly less than, and totalByteForCommas is added once to the
            // check rather than once per row.
            if ((totalBytes + currentLength + keyValueCountOfString + totalByteForCommas + extraBytesForBrackets) < maxSizeInBytes)
            {
                l.Add(r);
                totalBytes += currentLength + keyValueCountOfString;
            }
            else
            {
                // The row that overflowed starts the next batch, and its size seeds the new
                // running total.
                yield return l;
                l = new List<RowData> { r };
                totalBytes = bytePerRecord + currentLength;
            }
        }

        // The final partial batch is yielded only if it has rows, so empty input yields no
        // batches.
        if (!EnumerableExtensions.IsNullOrEmpty(l))
        {
            yield return l;
        }
    }

    public static IEnumerable<RowData> GetRowsData(IDataReader dataReader, bool transformDateTimeColumns, LEC lec, int rid)
    {
		// The field count is read once and reused for every record.
		var fieldCount = dataReader.FieldCount;
		while (dataReader.Read())
        {
            var rowValues = new Dictionary<string, object?>(fieldCount);

            // Blank column names become "Unknown-N", counted from 1, so a blank third column is
            // "Unknown-3". A duplicate name in one record makes Dictionary.Add throw.
            for (var i = 0; i < fieldCount; ++i)
            {
                var fieldName = dataReader.GetName(i);
                var value = dataReader.GetValue(i);
                var fieldType = dataReader.GetFieldType(i);

                if (!dataReader.IsDBNull(i))
                {
                    value = value is string text ? MyStrings.TrimDataTypes(fieldType, text) : value;

                    // Conversion happens only for a column whose type name is "datetime" in any
                    // letter case and whose value parses as a date in the current culture.
                    // Otherwise the value is kept.
                    if (transformDateTimeColumns &&
                        fieldType != null            &&
                        fieldType.Name != null       &&
                        fieldType.Name.ToLowerInvariant().Equals("datetime")                &&
                        DateTime.TryParse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None, out var datetime))
                    {
                        value = lec.ConvertForLec(datetime, rid, fieldName);
                    }
                }

                //fixing column names that arent in data
                rowValues.Add(!string.IsNullOrWhiteSpace(fieldName) ? fieldName : $"Unknown-{i + 1}", value);
            }

            yield return new RowData(rid, rowValues);
        }
    }
}
