/*
 * A disposable job for a runner: its name, interval, initial delay, whether it fires on startup
 * and whether its timer stops while it runs, plus OnExecute, the handler for one run.
 */
using System;

namespace Ralvorix.Service.Utilities.Jobs
{
    public interface IJobDefinition : IDisposable
    {
        bool IsRunning { get; }

        bool IsDisposed { get; }

        TimeSpan Interval { get; set; }

        TimeSpan InitialDelay { get; set; }

        string JobName { get; }

        bool TriggerOnStartup { get; set; }

        bool TimerStopsWhenJobIsRunning { get; }

        void OnExecute(object sender, JobExecutionResultEventArgs e);
    }
}
