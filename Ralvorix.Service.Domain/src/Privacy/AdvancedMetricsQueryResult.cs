/*
 * Pairs an AmqDefinition id with the untyped result of that query, or an error message.
 */
using System;

namespace Ralvorix.Service.Domain.Privacy
{
    public class AdvancedMetricsQueryResult
    {
        public AdvancedMetricsQueryResult()
        {
        }

        public Guid AmqDefinitionId { get; set; }
        public object Result { get; set; }
        public string ErrorMessage { get; set; }
    }
}
