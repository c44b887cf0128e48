/*
 * Asks which metrics to send, stating whether advanced metrics are allowed and listing query ids
 * with their last update dates.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Privacy
{
    public class WhatToSendRequest
    {
        public WhatToSendRequest()
        {
        }

        public Guid Installstate { get; set; }
        public bool AllowsAdvancedMetrics { get; set; }
        public List<AmqDefinitionInfo> AmqDefinitions { get; set; }

    }
}
