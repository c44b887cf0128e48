/*
 * Answers which metric sets to send and supplies full AmqDefinition records for the advanced
 * queries.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Privacy
{
    public class WhatToSendResponse
    {
        public WhatToSendResponse()
        {
        }

        public bool SendBasicMetrics { get; set; }
        public bool SendAdvancedMetrics { get; set; }
        public List<AmqDefinition> AmqDefinitions { get; set; }
    }
}
