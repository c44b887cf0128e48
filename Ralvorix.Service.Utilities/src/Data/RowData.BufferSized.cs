/*
 * Turns database reader rows into RowData objects and groups RowData into lists whose estimated
 * UTF-8 JSON size stays under UI.BUFFER_SIZE. Both methods are lazy iterators. Read advances the
 * reader only as its caller enumerates, and the splitter serializes each row only when it reaches
 * it. Read returns the type that the splitter takes, so the two can be chained.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.JSON;
using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Data
{
    /// <summary>
    /// Represents a single row of results from a database.
    /// </summary>
    public partial class RowData
    {
        #region Local Methods

        /// <summary>
        /// Each row becomes a dictionary keyed by column name, so duplicate column names make Add
        /// throw. The reader must stay open until enumeration ends.
        /// </summary>
        public static IEnumerable<RowData> Read(IDataReader reader)
        {
            int fieldCount = reader.FieldCount;

            // These names are matched against the lowercased Type.ToString(), so System.Int32 is
            // compared as system.int32.
            var nullableTypes = new List<String>
            {
                "system.int32",
                "system.int64",
                "system.boolean",
                "system.datetime"
            };

            while (reader.Read())
            {
                var row = new Dictionary<String, Object>(fieldCount);
                for (int i = 0; i < fieldCount; i++)
                {
                    Object obj = reader.GetValue(i);
                    Type t = reader.GetFieldType(i);
                    if (t != null && nullableTypes.Contains(t.ToString().ToLowerInvariant()))
                    {
                        // Values of these types are stored as strings with trailing null, CR and
                        // LF characters trimmed, and a DBNull becomes an empty string.
                        obj = reader.GetValue(i).ToString().TrimEnd(new char[] { '\0', '\r', '\n' });
                    }
                    row.Add(reader.GetName(i), obj);
                }
                yield return new RowData(reader, row);
            }
        }

        /// <summary>
        /// Builds an enumeration of enumerations, based on the given enumeration of RowDatas, splitting off
        /// whenever the estimated serialized length of an enumeration would exceed the buffer size.
        /// </summary>
        /// <param name="inputEnumeration">Enumeration of RowData to walk.</param>
        public static IEnumerable<List<RowData>> SplitIntoBufferSizedEnumerations(IEnumerable<RowData> inputEnumeration)
        {
            // UTF-8 byte length of the quoted database name plus a colon, added once for each row.
            var dbNameLength = Encoding.UTF8.GetBytes(String.Concat(@"""", AuditHelper.System.DB.Name,
                @""":")).Length;
            var dbIdLength = Encoding.UTF8.GetBytes(String.Concat(@"""",
                AuditHelper.System.ID, @""":")).Length;
            // Length of the "Net":{ wrapper, counted once at the start of each chunk.
            var tableWrapperLength = Encoding.UTF8.GetBytes(String.Concat(@"""", nameof(Net), @""":{")).Length;
            var totalLength = 0;
            
            var input = inputEnumeration;

            totalLength = totalLength + tableWrapperLength;
            var netTestData = new Dictionary<String, String>
            {
                {RowData.ID, Int64.MaxValue.ToString()},
                {RowData.ADID, Int64.MaxValue.ToString()},
                {RowData.SITE, Int64.MaxValue.ToString()},
                {nameof(Net.NetTypeID), Convert.ToString(Utilities.BaseClasses.AuditHelper.System.DB.Platform == ScanType.Linux ? DatabaseNetTypes.Physical : DatabaseNetTypes.Ethernet)}
            };
            var netTestString = JsonConvert.SerializeObject(new Dictionary<String, Dictionary<String, String>>
            {
                {nameof(Net), netTestData}
            }, Formatting.None, SerializerSettings.Aws);
            // The size of a Net entry with every id set to Int64.MaxValue, reserved in each size
            // check as a worst case.
            var fixedTotal = Encoding.UTF8.GetBytes(netTestString).Length;

            var currentChunk = new List<RowData>();
            foreach (var datum in input)
            {
                var serializedDatum = JsonConvert.SerializeObject(datum.ToDictionary(), Formatting.None, SerializerSettings.Aws);
                var serializedDatumLength = Encoding.UTF8.GetBytes(serializedDatum).Length;
            
                // For example, with totalLength 207, a 100-byte row, a name length of 10, an id
                // length of 5 and fixedTotal 60, the sum is 382, and it must stay below
                // BUFFER_SIZE for the row to join the chunk.
                if (totalLength + (serializedDatumLength + dbNameLength) + dbIdLength + fixedTotal < UI.BUFFER_SIZE)
                {
                    currentChunk.Add(datum);
                    totalLength = totalLength + serializedDatumLength + dbNameLength;
                }
                else
                {
                    // If the first row already fails the check, this yields an empty list.
                    yield return currentChunk;
                    // A row that overflows is never dropped: it opens the next chunk, even if it
                    // alone exceeds the limit.
                    currentChunk = new List<RowData>() {datum};
                    totalLength = tableWrapperLength + serializedDatumLength;
                }
            }
            
            // We've fallen out of the loop. Might still have a currentChunk left over.
            // This check doesn't guarantee that we'll yield an empty list, just more 
            // ensures one's not yielded by *this* function here.
            if (!currentChunk.IsNullOrEmpty())
            {
                yield return currentChunk;
            }
        }

        #endregion
    }
}
