/*
 * Queue entry keyed by a long Id, with a priority and an added date, that names its target by
 * MacAddress or by an optional AssetId.
 */
using System;
using System.Diagnostics;

namespace Ralvorix.Service.Domain
{
    [DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
    public class SystemRecognitionQueue
    {
        public long Id { get; set; }

        public string MacAddress { get; set; }

        public int? AssetId { get; set; }

        public DateTime DateAdded { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// Shows AssetId when it is set and falls back to MacAddress otherwise, so the debugger
        /// line names whichever value identifies the entry.
        /// </summary>
        private string GetDebuggerDisplay()
        {
            if (AssetId != null)
            {
                return $"Id: '{Id}' ~ AssetId: '{AssetId}' ~ Priority: '{Priority}' ~ AddedOn: '{DateAdded}'";
            }

            return $"Id: '{Id}' ~ MacAddress: '{MacAddress}' ~ Priority: '{Priority}' ~ AddedOn: '{DateAdded}'";
        }
    }
}
