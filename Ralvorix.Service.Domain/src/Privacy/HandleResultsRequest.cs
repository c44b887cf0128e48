/*
 * Submits one installation's basic metrics and its advanced metric query results, keyed by the
 * Installstate GUID.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Privacy
{
    public class HandleResultsRequest
    {
        public HandleResultsRequest()
        {
        }

        public Guid Installstate { get; set; }
        public BasicMetrics BasicMetrics { get; set; }
        public List<AdvancedMetricsQueryResult> AdvancedMetrics { get; set; }
    }
}
