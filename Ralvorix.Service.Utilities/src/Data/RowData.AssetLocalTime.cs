/*
 * Converts data reader rows into RowData objects and groups RowData into batches whose serialized
 * JSON stays under a byte limit. GetRawData streams one row per read, trims string values and can
 * pass DateTime columns through ConvertForLec with the given offset. SplitRowsToReduceJSONSize
 * serializes each row with the Aws settings, measures its UTF-8 bytes and starts a new batch when
 * the next row would not fit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Data
{
    public partial class RowData
    {
        /// <summary>
        /// Enumeration is lazy, so the reader must stay open until every row has been consumed.
        /// </summary>
        public IEnumerable<RowData> GetRawData(IDataReader reader, bool setDatesToAssetLocalTime, int offsetMinutes)
        {
            int fieldCount = reader.FieldCount;
            while (reader.Read())
            {
                Dictionary<string, object> dictionary = new Dictionary<string, object>(fieldCount);
                for (int index = 0; index < fieldCount; index++)
                {
                    string columnName = reader.GetName(index);
                    object value = reader.GetValue(index);
                    Type columnType = reader.GetFieldType(index);
                    // Null columns keep the value from GetValue and skip both trimming and date
                    // conversion.
                    if (!reader.IsDBNull(index))
                    {
                        value = value is string text ? MyStrings.TrimDataTypes(columnType, text) : value;
                        // Only values whose column type is DateTime and that parse with the
                        // current culture are shifted to asset local time.
                        if (setDatesToAssetLocalTime && columnType != null && columnType.Name != null && columnType.Name.ToLowerInvariant().Equals("datetime") && DateTime.TryParse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime result))
                        {
                            value = ConvertForLec(result, offsetMinutes, columnName);
                        }
                    }
                    // A blank column name gets a 1-based placeholder, so index 2 becomes
                    // "field_3". A repeated name makes Add throw.
                    dictionary.Add(string.IsNullOrWhiteSpace(columnName) ? $"field_{index + 1}" : columnName, value);
                }
                yield return new RowData(offsetMinutes, dictionary);
            }
        }

        public static IEnumerable<List<RowData>> SplitRowsToReduceJSONSize(IEnumerable<RowData> list, int maxSizeInBytes, int reservedBytes)
        {
            int extraCharacters = Encoding.UTF8.GetBytes(",").Length;
            int separatorCharacters = Encoding.UTF8.GetBytes(";").Length;
            int endSplitExportCharacters = Encoding.UTF8.GetBytes("]").Length;
            int size = 0;
            List<RowData> rows = new List<RowData>();
            size += separatorCharacters;
            foreach (RowData row in list)
            {
                string value = JsonConvert.SerializeObject(row.ToDictionary(), Formatting.None, JSON.SerializerSettings.Aws);
                int rowSizeInBytesCount = Encoding.UTF8.GetBytes(value).Length;
                // With size 1, a 50-byte row, 1 comma byte, 1 bracket byte and 10 reserved bytes,
                // the total is 63. That row fits a limit of 64 but not a limit of 63.
                if (size + rowSizeInBytesCount + extraCharacters + endSplitExportCharacters + reservedBytes < maxSizeInBytes)
                {
                    rows.Add(row);
                    size += rowSizeInBytesCount + extraCharacters;
                }
                else
                {
                    yield return rows;
                    rows = new List<RowData> { row };
                    // The new batch starts from the separator byte plus the row that did not fit.
                    size = separatorCharacters + rowSizeInBytesCount;
                }
            }
            // The last partial batch is yielded here. Empty input yields nothing.
            if (!rows.IsNullOrEmpty())
            {
                yield return rows;
            }
        }
    }
}
