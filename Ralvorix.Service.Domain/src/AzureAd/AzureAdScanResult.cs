/*
 * Collects what an Azure AD scan produces: containers, error texts for scanning targets, and
 * errors.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureAd
{
    public class AzureAdScanResult
    {
        /// <summary>
        /// The fields are readonly and exposed without setters, so callers can add to each list but
        /// cannot replace it.
        /// </summary>
        private readonly List<AzureAdContainer> _containers = new List<AzureAdContainer>();
        private readonly List<string> _scanningTargetErrors = new List<string>();
        private readonly List<Error> _errors = new List<Error>();

        public List<AzureAdContainer> Containers => _containers;
        public List<string> ScanningTargetErrors => _scanningTargetErrors;
        public List<Error> Errors => _errors;
    }
}
