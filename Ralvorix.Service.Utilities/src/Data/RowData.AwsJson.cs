/*
 * Turns database rows into RowData and splits RowData sequences into batches whose JSON array
 * stays under a byte limit. FromDbReader builds one dictionary per reader row, trimming strings
 * and optionally converting DateTime columns through the agent's date-time configuration.
 * ConvertToJsonObjects sizes each row by serializing its dictionary with the AWS settings. Both
 * are lazy iterators, so work runs only as the caller enumerates, and the reader must stay open
 * until then.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

using Ralvorix.Service.Utilities.Constants;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.JSON;
using Ralvorix.Service.Utilities.Strings;

using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Data
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public partial class RowData
    {
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        public static IEnumerable<List<RowData>> ConvertToJsonObjects(IEnumerable<RowData> rows, long maxSize)
        {
            // Only used for AWS.
            long startLength = Encoding.UTF8.GetBytes(AwsConstants.JsonListStart).Length;
            long endLength = Encoding.UTF8.GetBytes(AwsConstants.JsonListEnd).Length;
            long seperatorLength = Encoding.UTF8.GetBytes(AwsConstants.JsonListSeperator).Length;

            // Worked example, taking start, end and separator as one byte each with maxSize 100:
            // size starts at 1; a 40-byte row gives 43 < 99 and size becomes 42; a second gives 84
            // and size 83; a third gives 125 >= 99, so the two-row batch is yielded and size
            // restarts at 41.
            var currentJsonSize = 0;
            var currentBatch = new List<RowData>();
            currentJsonSize += (int)seperatorLength;

            foreach (RowData row in rows)
            {
                string serializedData = JsonConvert.SerializeObject(
                    row.ToDictionary(),
                    Formatting.None,
                    SerializerSettings.Aws);

                var dataLen = Encoding.UTF8.GetBytes(serializedData).Length;

                if (currentJsonSize + dataLen + startLength + endLength >=
                    maxSize - seperatorLength)
                {
                    yield return currentBatch;
                    // A new list is assigned rather than cleared, so a batch already handed to the
                    // caller is not changed afterwards.
                    currentBatch = [row];
                    currentJsonSize = (int)seperatorLength + dataLen;
                    continue;
                }

                currentBatch.Add(row);
                currentJsonSize += dataLen + (int)startLength;
            }

            // This check keeps empty input from yielding an empty trailing batch.
            if (!currentBatch.IsNullOrEmpty())
            {
                yield return currentBatch;
            }
        }

        public static IEnumerable<RowData> FromDbReader(DbDataReader reader, LecValueFormat inputFormat, bool hasTimeColumn, AgentConfig config)
        {
            // Each Read advances the shared reader, so the sequence can be enumerated only once.
            while (reader.Read())
            {
                int count = reader.FieldCount;

                var data = new Dictionary<string, object?>(capacity: count);

                for (int i = 0; i < count; i++)
                {
                    string columnName = reader.GetName(i);

                    // For SQL NULL this holds DBNull.Value, which is stored as is because the
                    // trimming and conversion below are skipped.
                    object? val = reader.GetValue(i);
                    Type fieldType = reader.GetFieldType(i);

                    if (!reader.IsDBNull(i))
                    {
                        val = val is string text ? MyStrings.TrimDataTypes(fieldType, text) : val;

                        // Only DateTime-typed columns that parse under the current culture are
                        // converted; other values pass through unchanged.
                        if (hasTimeColumn && fieldType?.Name != null &&
                            fieldType.Name.ToLowerInvariant().Equals(nameof(DateTime).ToLowerInvariant()) &&
                            DateTime.TryParse(
                                            val.ToString(),
                                            CultureInfo.CurrentCulture,
                                            DateTimeStyles.None,
                                            out DateTime time))
                        {
                            val = config.DateTimeConfiguration.ConvertForLec(
                                                              time,
                                                              inputFormat,
                                                              columnName);
                        }
                    }

                    // Blank names become 1-based placeholders such as column_3; a repeated key
                    // makes Add throw.
                    data.Add(key: string.IsNullOrWhiteSpace(columnName) ? $"column_{i + 1}" : columnName, value: val);
                }

                yield return new RowData(inputFormat, data);
            }
        }
    }
}
