/*
 * Gathers logs and target error messages from a Hyper-V log scan in two lists that start empty and
 * whose references never change, so callers add items to them.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.HyperV
{
    public class HyperVLogScanResult
    {
        private readonly List<HyperVLog> _logs = new List<HyperVLog>();
        public List<HyperVLog> Logs => _logs;

        private readonly List<string> _scanningTargetErrors = new List<string>();
        public List<string> ScanningTargetErrors => _scanningTargetErrors;
    }
}
