using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.Network;
using Ralvorix.Service.Utilities.RuntimeMetadata;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Data
{
    public partial class RowData
    {
        /// <summary>
        ///     Used to read rowdata from db with the following conditions:
        ///     * Column names must be unique, otherwise it will throw an error
        /// </summary>
        /// <param name="hitDbTimestamp">Timestamp when the query started hiting the database</param>
        /// <param name="replyDbTimestamp">Timestamp when the database returned the result</param>
        /// <returns>Returns an IEnumerable of Dictionaries, null if exception when reading data</returns>
        public static IEnumerable<RowData> FromReader(DateTime hitDbTimestamp, DateTime replyDbTimestamp, IDataReader reader, bool saveDateAsLec = false)
        {
            // Rows are read lazily, so the reader has to stay open until enumeration finishes.
            while (reader.Read())
            {
                int count = reader.FieldCount;

                // Dictionary.Add throws on a duplicate column name, which is why column names must
                // be unique.
                Dictionary<string, object> result = new Dictionary<string, object>(count);

                for (int i = 0; i < count; i++)
                {
                    string columnName = reader.GetName(i);
                    // The value is read before the DBNull check and is then discarded for null
                    // fields.
                    object value = reader.GetValue(i);
                    Type columnType = reader.GetFieldType(i);

                    // Skip null fields in the result
                    if (reader.IsDBNull(i))
                        continue;

                    // Trim records returned
                    value = MyStrings.TrimDataTypes(columnType, value.ToString());

                    //A date value that must be converted to client timezone
                    //datetime of a SQL Server
                    if (saveDateAsLec && (columnType != null && columnType.Name != null && (columnType.Name.ToLowerInvariant()).Equals("datetime")) && DateTime.TryParse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime time))
                        value = MyDateTime.ConvertForLec(time, replyDbTimestamp, columnName);

                    // Use default column name if null
                    result.Add(string.IsNullOrWhiteSpace(columnName) ? $"Column{i + 1}" : columnName, value);
                }

                yield return new RowData (replyDbTimestamp, result);
            }
        }

        /// <summary>
        ///     Creates a collection of List<RowData>, separating the data while preserving upload size limit.
        ///     This only works in conjunction with static function FromReader.
        /// </summary>
        /// <param name="data">IEnumerable of RowData</param>
        /// <returns>(IEnumerable of List under the maximum upload size SUBMIT-RAWDATA+HITDATABASE+REPLYDATABASE)</returns>
        public static IEnumerable<List<RowData>> Batch(IEnumerable<RowData> data)
        {
            // These byte counts feed the batch size estimate. For example, "[]" counts as 2 bytes
            // and ",\"a\":" counts as 5.
            int bookendSize = System.Text.Encoding.UTF8.GetBytes("[]").Length;
            int metadataSize = System.Text.Encoding.UTF8.GetBytes(",\"a\":").Length;
            int totalCommaSize = System.Text.Encoding.UTF8.GetBytes(",").Length;

            int save = 0;
            //To account for the json bookend that'll wrap our result
            save += metadataSize;

            List<RowData> result = new List<RowData>();

            foreach (var item in data)
            {
                // Each item's size is measured with the same serializer settings that are used for
                // the upload.
                string resultAsJson = JsonConvert.SerializeObject(item.ToDictionary(), Formatting.None, Utilities.JSON.SerializerSettings.Aws);
                int itemResultSize = System.Text.Encoding.UTF8.GetBytes(resultAsJson).Length;

                // An item is accepted only if the running size plus its JSON, a bookend, a comma
                // and HeaderSize stays strictly below MaxUploadSizeInBytes.
                if ((save + itemResultSize + bookendSize + totalCommaSize + HeaderSize) < MaxUploadSizeInBytes)
                {
                    result.Add(item);
                    save += itemResultSize + bookendSize;
                }
                else
                {
                    // The first batch yielded can be empty when the first item alone is already
                    // too large.
                    yield return result;
                    result = new List<RowData> { item };
                    // A new batch restarts from the metadata size plus the item that overflowed.
                    // Its bookend is not added here, unlike in the accepting branch.
                    save = metadataSize + itemResultSize;
                }
            }

            // Return leftover items
            if (!result.IsNullOrEmpty())
                yield return result;
        }
    }
}
