/*
 * A disposable runner that takes job definitions one at a time or in bulk and can trigger a job by
 * its name.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.Jobs
{
    public interface IJobRunner : IDisposable
    {
        bool IsDisposed { get; }

        void AddJob(IJobDefinition job);

        void AddJobs(IEnumerable<IJobDefinition> jobs);

        void TriggerJob(string jobName);
    }
}
