namespace Ralvorix.Service.Utilities.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Ralvorix.Service.Utilities;

    /// <summary>
    /// Keeps track of datatable name and values
    /// </summary>
    public partial class RowData
    {
        private readonly string tableName;

        private readonly IDictionary<string, object> data;

        public RowData(string tableName, IDictionary<string, object> data)
        {
            this.tableName = tableName;
            this.data = data;
        }

        public string TableName
        {
            get
            {
                return this.tableName;
            }
        }

        public IDictionary<string, object> Data
        {
            get
            {
                return this.data;
            }
        }

        /// <summary>
        /// Creates a dictionary with key of the table name and the row values as value
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object> {
                { this.TableName, this.Data }
            };
        }

        public static IEnumerable<RowData> ConvertDataReaderToListOfRowData(
            IDateTimeService dateTimeService,
            IDataReader reader,
            string tableName,
            bool isInitialPush = false)
        {
            var data = reader;
            // Lazy: rows are read only as the caller enumerates, so the reader must stay open
            // until enumeration ends.
            while (data.Read())
            {
                var dictionary = new Dictionary<string, object>();
                var fields = data.FieldCount;
                for (var i = 0; i < fields; ++i)
                {
                    var colName = data.GetName(i);
                    // Nulls are stored as DBNull.Value, not null, so consumers must test for
                    // DBNull.
                    var val = data.IsDBNull(i) ? (object)System.DBNull.Value : data.GetValue(i);
                    // Add throws if the reader returns two columns with the same name.
                    dictionary.Add(colName, val);
                }

                var tableData = TableData.Create(tableName, dictionary, dateTimeService, isInitialPush);
                var rowData = new RowData(tableName, dictionary);
                yield return rowData;
            }
        }

        /// <summary>
        /// Splits rowDataList by maxChunkSize bytes
        /// </summary>
        /// <param name="rowDataList">all rows to split</param>
        /// <param name="maxBytes">int maximum bytes of a rowDataList</param>
        /// <param name="kinesisMetaDataSize">How much space the rowdata takes in kinesis</param>
        /// <returns>IEnumerable of rowData Split</returns>
        public static IEnumerable<List<RowData>> SplitRowDataListIntoSizedRowDataList(IEnumerable<RowData> rowDataList, int maxBytes, int kinesisMetaDataSize)
        {
            var rowDataSplit = new List<RowData>();
            var currentChunkSize = 0;
            foreach (var item in rowDataList)
            {
                var nextChunkSize = CalculateRowSize(item.ToDictionary());

                // A single row that cannot fit even alone aborts the whole split; the message
                // reads Data["ID"], which throws if the row has no ID column.
                if (nextChunkSize + kinesisMetaDataSize > maxBytes)
                {
                    throw new ArgumentException("Item exceeds maxChunkSize: " + item.Data["ID"]);
                }

                // The metadata size is counted once per check, not once per row, e.g. maxBytes
                // 100, metadata 10: rows of 40 and 45 fit together (95), a third of 10 does not.
                if (currentChunkSize + nextChunkSize + kinesisMetaDataSize <= maxBytes)
                {
                    // add to next list
                    rowDataSplit.Add(item);
                    currentChunkSize += nextChunkSize;
                }
                else
                {
                    // will exceed the described chunk size
                    yield return rowDataSplit;

                    // release the current list to the pipeline for processing
                    // to the pipeline This list will not be added to...
                    rowDataSplit = new List<RowData>();
                    // The row that overflowed starts the next chunk, so no row is lost or split.
                    currentChunkSize = 0;
                    // add the item that started the new chunk
                    rowDataSplit.Add(item);
                    // Reset the chunk size to item's
                    currentChunkSize += nextChunkSize;
                }
            }

            // An empty input yields no chunks at all.
            if (rowDataSplit.Count > 0)
            {
                // Push the last list that is not finished but didn't break the condition
                // This is not an "else" clause because I need to check the next item before sending
                // Also, the loop will exit right after sending this list.
                yield return rowDataSplit;
            }
        }
    }
}
